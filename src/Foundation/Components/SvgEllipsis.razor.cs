/*
 * Renders a horizontal three-dot icon as inline SVG inside a span with class svg-icon-wrap. Width
 * and Height default to 1em, so the icon scales with the surrounding font size. The fill is
 * currentColor, so the dots take the text color.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation.Components;

public class SvgEllipsis : ComponentBase
{
    [Parameter]
    public string Width { get; set; } = "1em";
    [Parameter]
    public string Height { get; set; } = "1em";
    [Parameter]
    public string Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "class", "svg-icon-wrap");
        // A null Style leaves the style attribute off the span, because Blazor omits attributes
        // whose value is null.
        builder.AddAttribute(2, "style", Style);
        builder.OpenElement(3, "svg");
        builder.AddAttribute(4, "width", Width);
        builder.AddAttribute(5, "height", Height);
        builder.AddAttribute(6, "viewBox", "0 0 24 24");
        builder.AddAttribute(7, "fill", "currentColor");
        builder.AddAttribute(8, "xmlns", "http://www.w3.org/2000/svg");
        // Three circles of radius 2.5 are centred at x 5, 12 and 19 on the vertical middle of the
        // 24-unit viewBox.
        builder.AddMarkupContent(9, "<circle cx=\"5\" cy=\"12\" r=\"2.5\"></circle>\r\n        <circle cx=\"12\" cy=\"12\" r=\"2.5\"></circle>\r\n        <circle cx=\"19\" cy=\"12\" r=\"2.5\"></circle>");
        builder.CloseElement();
        builder.CloseElement();
    }
}
