/*
 * Draws a circled "i" icon with a fixed 1.5 stroke width; size, stroke colour and inline style
 * come from parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 信息图标 SVG 图标 (圆圈中的 i)
/// </summary>
public class SvgInfo : ComponentBase
{
    [Parameter] public string Style { get; set; }
    [Parameter] public string Width { get; set; } = "18";
    [Parameter] public string Height { get; set; } = "18";
    [Parameter] public string Color { get; set; } = "#333";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 18 18");
        builder.AddAttribute(4, "fill", "none");
        builder.AddAttribute(5, "stroke", Color);
        // Round caps and joins matter for the dot below, which is drawn as a near-zero-length
        // stroke.
        builder.AddAttribute(6, "stroke-width", "1.5");
        builder.AddAttribute(7, "stroke-linecap", "round");
        builder.AddAttribute(8, "stroke-linejoin", "round");
        builder.AddAttribute(9, "style", Style);
        // The circle of radius 7.5 in the 18-unit box leaves a 1.5-unit margin. The stem runs from
        // y 8 to 13. The 0.01-long path, with stroke width 2 and round caps, shows as a dot about
        // 2 units wide at y 5.5.
        builder.AddMarkupContent(10, "<circle cx=\"9\" cy=\"9\" r=\"7.5\"></circle>\r\n    <path d=\"M9 8v5\"></path>\r\n    <path d=\"M9 5.5v.01\" stroke-width=\"2\"></path>");
        builder.CloseElement();
    }
}
