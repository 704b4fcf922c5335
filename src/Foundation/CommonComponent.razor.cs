/*
 * Holds reusable render templates for menu entries: an icon by name, a title followed by a down
 * caret, and an icon-plus-title pair taken from a MenuDefinition. Each template wraps its output
 * in an Ant Design Template component. They are public instance fields, so a page reaches them
 * through an instance of this class and calls them with the icon name, the title or the
 * definition.
 */
using System;
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

public class CommonComponent : ComponentBase
{
    /// <summary>
    /// A plain value type. Its default leaves both fields null, which renders an icon with a null
    /// Type and an empty span.
    /// </summary>
    public struct MenuDefinition
    {
        public string menuTitle;

        public string menuIcon;
    }

    /// <summary>
    /// Uses the current culture's casing rules, and str must not be null.
    /// </summary>
    public string ToLower(string str)
    {
        return str.ToLower();
    }

    /// <summary>
    /// Renders one outline Icon whose Type is the given icon name.
    /// </summary>
    public RenderFragment<string> iconTemplate = delegate (string menuIcon)
    {
        RenderFragment fragment = delegate (RenderTreeBuilder builder)
        {
            builder.OpenComponent<Template>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder scopedBuilder)
            {
                scopedBuilder.OpenComponent<Icon>(2);
                scopedBuilder.AddAttribute(3, "Type", menuIcon);
                scopedBuilder.AddAttribute(4, "Theme", IconThemeType.Outline);
                scopedBuilder.CloseComponent();
            });
            builder.CloseComponent();
        };
        return fragment;
    };

    /// <summary>
    /// Renders the title text, then a "down" outline icon set 8px to the right, as used for
    /// dropdown-style menu headers.
    /// </summary>
    public RenderFragment<string> titleTemplate = delegate (string menuTitle)
    {
        RenderFragment fragment = delegate (RenderTreeBuilder builder)
        {
            builder.OpenComponent<Template>(5);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder scopedBuilder)
            {
                scopedBuilder.AddContent(7, menuTitle);
                scopedBuilder.OpenComponent<Icon>(8);
                scopedBuilder.AddAttribute(9, "Type", "down");
                scopedBuilder.AddAttribute(10, "Theme", IconThemeType.Outline);
                scopedBuilder.AddAttribute(11, "Style", "margin-left:8px;");
                scopedBuilder.CloseComponent();
            });
            builder.CloseComponent();
        };
        return fragment;
    };

    /// <summary>
    /// Renders the icon, a whitespace gap and the title in a span. Its sequence numbers 12–20 do
    /// not overlap those of the other templates.
    /// </summary>
    public RenderFragment<MenuDefinition> titleTemplate2022 = delegate (MenuDefinition menuDefinition)
    {
        RenderFragment fragment = delegate (RenderTreeBuilder builder)
        {
            builder.OpenComponent<Template>(12);
            builder.AddAttribute(13, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder scopedBuilder)
            {
                scopedBuilder.OpenComponent<Icon>(14);
                scopedBuilder.AddAttribute(15, "Type", menuDefinition.menuIcon);
                scopedBuilder.AddAttribute(16, "Theme", IconThemeType.Outline);
                scopedBuilder.CloseComponent();
                scopedBuilder.AddMarkupContent(17, "\r\n        ");
                scopedBuilder.OpenElement(18, "span");
                scopedBuilder.AddContent(19, menuDefinition.menuTitle);
                scopedBuilder.CloseElement();
            });
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\r\n");
        };
        return fragment;
    };
}
