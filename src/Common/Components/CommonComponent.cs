/*
 * Holds reusable menu render templates and renders nothing itself, because BuildRenderTree is
 * empty. Each template is a RenderFragment<T> that a menu calls with a value to get markup.
 * iconTemplate draws an outline icon, and titleTemplate draws the title text followed by a
 * down-arrow icon. titleTemplate2022 draws an icon and then the title in a span, taking both from
 * a MenuDefinition. The templates are instance fields set by lambdas that read only their
 * argument, never the component's state.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common.Components;

public class CommonComponent : ComponentBase
{
    #region 菜单
    /// <summary>
    /// 转为小写
    /// </summary>
    public string ToLower(string str)
    {
        // Throws NullReferenceException when str is null, and uses the current culture's casing
        // rules.
        return str.ToLower();
    }

    /// <summary>
    /// 菜单中图标
    /// </summary>
    public RenderFragment<string> iconTemplate = (menuIcon) => (builder) =>
    {
        builder.OpenComponent<Template>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)((contentBuilder) =>
        {
            contentBuilder.OpenComponent<Icon>(2);
            contentBuilder.AddComponentParameter(3, "Type", menuIcon);
            contentBuilder.AddComponentParameter(4, "Theme", IconThemeType.Outline);
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// 菜单中文字
    /// </summary>
    public RenderFragment<string> titleTemplate = (menuTitle) => (builder) =>
    {
        builder.OpenComponent<Template>(5);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)((contentBuilder) =>
        {
            contentBuilder.AddContent(7, menuTitle);
            contentBuilder.OpenComponent<Icon>(8);
            contentBuilder.AddComponentParameter(9, "Type", "down");
            contentBuilder.AddComponentParameter(10, "Theme", IconThemeType.Outline);
            // The 8px left margin keeps the arrow apart from the title text added just before it.
            contentBuilder.AddComponentParameter(11, "Style", "margin-left:8px;");
            contentBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// 菜单中图标文字
    /// </summary>
    public RenderFragment<MenuDefinition> titleTemplate2022 = (menuDefinition) => (builder) =>
    {
        builder.OpenComponent<Template>(12);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)((contentBuilder) =>
        {
            contentBuilder.OpenComponent<Icon>(14);
            contentBuilder.AddComponentParameter(15, "Type", menuDefinition.menuIcon);
            contentBuilder.AddComponentParameter(16, "Theme", IconThemeType.Outline);
            contentBuilder.CloseComponent();
            contentBuilder.AddMarkupContent(17, "\n        ");
            contentBuilder.OpenElement(18, "span");
            contentBuilder.AddContent(19, menuDefinition.menuTitle);
            contentBuilder.CloseElement();
        }));
        builder.CloseComponent();
        // This newline is emitted after the Template has closed, so it sits outside the template's
        // content.
        builder.AddMarkupContent(20, "\n");
    };

    /// <summary>
    /// Plain value carrier passed into titleTemplate2022; both fields default to null when not set.
    /// </summary>
    public struct MenuDefinition
    {
        public string menuTitle;
        public string menuIcon;
    }
    #endregion


    public CommonComponent()
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
