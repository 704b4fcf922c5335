/*
 * Draws a plus sign as two stroked lines; size, colour and inline style come from parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 加号 SVG 图标
/// </summary>
public class SvgPlus : ComponentBase
{
    [Parameter] public string Style { get; set; }
    [Parameter] public string Width { get; set; } = "32";
    [Parameter] public string Height { get; set; } = "32";
    [Parameter] public string Color { get; set; } = "#999";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 32 32");
        builder.AddAttribute(4, "fill", "none");
        builder.AddAttribute(5, "stroke", Color);
        builder.AddAttribute(6, "stroke-width", "2");
        builder.AddAttribute(7, "stroke-linecap", "round");
        builder.AddAttribute(8, "style", Style);
        // A vertical line at x 16 and a horizontal line at y 16 each run from 6 to 26, crossing at
        // the centre of the 32-unit box. At the default 32 size, one unit is one pixel.
        builder.AddMarkupContent(9, "<path d=\"M16 6v20M6 16h20\"></path>");
        builder.CloseElement();
    }
}
