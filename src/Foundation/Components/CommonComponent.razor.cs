/*
 * Holds reusable RenderFragment<T> templates for menu headers, built from Ant Design Template and
 * Icon components. One renders only an outline icon, one renders a title followed by a down arrow,
 * and one renders an icon followed by a title in a span, both taken from a MenuDefinition. Each
 * field is a function from a value to a fragment, so callers invoke it with their value and render
 * the result inline. ToLower is a plain lowercase helper.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation.Components;

public class CommonComponent : ComponentBase
{
    /// <summary>
    /// Uses the current culture's casing rules, and a null argument throws NullReferenceException.
    /// </summary>
    public string ToLower(string str)
    {
        return str.ToLower();
    }

    public RenderFragment<string> iconTemplate = menuIcon => (builder) =>
    {
        builder.OpenComponent<Template>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<Icon>(2);
            contentBuilder.AddComponentParameter(3, "Type", menuIcon);
            contentBuilder.AddComponentParameter(4, "Theme", IconThemeType.Outline);
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    };

    public RenderFragment<string> titleTemplate = menuTitle => (builder) =>
    {
        builder.OpenComponent<Template>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.AddContent(7, menuTitle);
            // The down arrow comes after the title text, spaced 8px from it by its own inline
            // style.
            contentBuilder.OpenComponent<Icon>(8);
            contentBuilder.AddComponentParameter(9, "Type", "down");
            contentBuilder.AddComponentParameter(10, "Theme", IconThemeType.Outline);
            contentBuilder.AddComponentParameter(11, "Style", "margin-left:8px;");
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    };
    public RenderFragment<MenuDefinition> titleTemplate2022 = menuDefinition => (builder) =>
    {
        builder.OpenComponent<Template>(12);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.OpenComponent<Icon>(14);
            // MenuDefinition is a struct, so the argument itself is never null, but its menuIcon
            // and menuTitle fields can be null if left unset.
            contentBuilder.AddComponentParameter(15, "Type", menuDefinition.menuIcon);
            contentBuilder.AddComponentParameter(16, "Theme", IconThemeType.Outline);
            contentBuilder.CloseComponent();
            // This whitespace text node sits between the icon and the span, and in inline layout
            // it renders as a single space separating them.
            contentBuilder.AddMarkupContent(17, "\r\n        ");
            contentBuilder.OpenElement(18, "span");
            contentBuilder.AddContent(19, menuDefinition.menuTitle);
            contentBuilder.CloseElement();
        }));
        builder.CloseComponent();
        // This newline is emitted after the Template component closes, so it lands outside it, at
        // the level of whatever renders the fragment.
        builder.AddMarkupContent(20, "\r\n");
    };

    /// <summary>
    /// 后台导航栏，目前依据该定义进行渲染
    /// </summary>
    public struct MenuDefinition
    {
        /// <summary>
        ///菜单标题
        /// </summary>
        public string menuTitle;

        /// <summary>
        /// 菜单图标
        /// </summary>
        public string menuIcon;
    }
}
