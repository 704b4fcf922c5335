/*
 * Draws a cross icon whose size, stroke colour and line width come from parameters, while the
 * shape itself is fixed markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 关闭按钮 SVG 图标 (叉号)
/// </summary>
public class SvgClose : ComponentBase
{
    [Parameter] public string Style { get; set; }
    [Parameter] public string Width { get; set; } = "8";
    [Parameter] public string Height { get; set; } = "8";
    [Parameter] public string Color { get; set; } = "currentColor";
    [Parameter] public string StrokeWidth { get; set; } = "2";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 12 12");
        builder.AddAttribute(4, "fill", "none");
        // The path carries no stroke of its own, so it inherits Color and StrokeWidth from this
        // svg element.
        builder.AddAttribute(5, "stroke", Color);
        builder.AddAttribute(6, "stroke-width", StrokeWidth);
        builder.AddAttribute(7, "stroke-linecap", "round");
        // When Style is null the style attribute is left out.
        builder.AddAttribute(8, "style", Style);
        // In the 12-unit box the diagonals run from 2,2 to 10,10 and from 10,2 to 2,10, leaving a
        // 2-unit margin. Width and Height only scale this, to 8 by 8 by default.
        builder.AddMarkupContent(9, "<path d=\"M2 2L10 10M10 2L2 10\"></path>");
        builder.CloseElement();
    }
}
