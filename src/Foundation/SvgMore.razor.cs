/*
 * Draws three dots filled with Color, with size and inline style from parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 更多操作 SVG 图标（水平三个点，fill 填充样式）
/// </summary>
public class SvgMore : ComponentBase
{
    [Parameter] public string Style { get; set; }
    [Parameter] public string Width { get; set; } = "16";
    [Parameter] public string Height { get; set; } = "16";
    [Parameter] public string Color { get; set; } = "#262626";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 24 24");
        // Shapes are painted by fill, not stroke, so Color applies as the fill.
        builder.AddAttribute(4, "fill", Color);
        builder.AddAttribute(5, "style", Style);
        // Centres at x 3, 12 and 21 with radius 2.5 put the outer edges at 0.5 and 23.5. The dots
        // spread nearly the whole 24-unit width, wider than SvgEllipsis.
        builder.AddMarkupContent(6, "<circle cx=\"3\" cy=\"12\" r=\"2.5\"></circle>\r\n    <circle cx=\"12\" cy=\"12\" r=\"2.5\"></circle>\r\n    <circle cx=\"21\" cy=\"12\" r=\"2.5\"></circle>");
        builder.CloseElement();
    }
}
