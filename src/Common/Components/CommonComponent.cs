using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common.Components;

/// <summary>
/// Holds shared menu templates as instance fields; the component itself renders nothing.
/// </summary>
public class CommonComponent : ComponentBase
{
    #region 菜单
    /// <summary>
    /// 转为小写
    /// </summary>
    public string ToLower(string str)
    {
        // Throws on a null string; the conversion uses the current culture.
        return str.ToLower();
    }

    /// <summary>
    /// 菜单中图标
    /// </summary>
    public RenderFragment<string> iconTemplate = (menuIcon) => (__builder2) =>
    {
        __builder2.OpenComponent<Template>(0);
        __builder2.AddAttribute(1, "ChildContent", (RenderFragment)((__builder3) =>
        {
            __builder3.OpenComponent<Icon>(2);
            __builder3.AddComponentParameter(3, "Type", menuIcon);
            __builder3.AddComponentParameter(4, "Theme", IconThemeType.Outline);
            __builder3.CloseComponent();
        }));
        __builder2.CloseComponent();
    };

    /// <summary>
    /// 菜单中文字
    /// </summary>
    public RenderFragment<string> titleTemplate = (menuTitle) => (__builder2) =>
    {
        __builder2.OpenComponent<Template>(5);
        __builder2.AddAttribute(6, "ChildContent", (RenderFragment)((__builder3) =>
        {
            __builder3.AddContent(7, menuTitle);
            __builder3.OpenComponent<Icon>(8);
            __builder3.AddComponentParameter(9, "Type", "down");
            __builder3.AddComponentParameter(10, "Theme", IconThemeType.Outline);
            __builder3.AddComponentParameter(11, "Style", "margin-left:8px;");
            __builder3.CloseComponent();
        }));
        __builder2.CloseComponent();
    };

    /// <summary>
    /// 菜单中图标文字
    /// </summary>
    public RenderFragment<MenuDefinition> titleTemplate2022 = (menuDefinition) => (__builder2) =>
    {
        __builder2.OpenComponent<Template>(12);
        __builder2.AddAttribute(13, "ChildContent", (RenderFragment)((__builder3) =>
        {
            __builder3.OpenComponent<Icon>(14);
            __builder3.AddComponentParameter(15, "Type", menuDefinition.menuIcon);
            __builder3.AddComponentParameter(16, "Theme", IconThemeType.Outline);
            __builder3.CloseComponent();
            __builder3.AddMarkupContent(17, "\n        ");
            __builder3.OpenElement(18, "span");
            __builder3.AddContent(19, menuDefinition.menuTitle);
            __builder3.CloseElement();
        }));
        __builder2.CloseComponent();
        __builder2.AddMarkupContent(20, "\n");
    };

    /// <summary>
    /// A struct, so a default value has both fields null.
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

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }
}
