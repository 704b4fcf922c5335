/*
 * Renders three filled dots in a row, at a given size and colour.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.UI;


public class SvgMore:ComponentBase
{
    [Parameter]
    public string? Style { get; set; }
    [Parameter]
    public string Width { get; set; } = "16";

    [Parameter]
    public string Height { get; set; } = "16";

    [Parameter]
    public string Color { get; set; } = "#262626";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 24 24");
        // The dots are filled rather than stroked, so Color drives fill and no stroke is set.
        builder.AddAttribute(4, "fill", Color);
        builder.AddAttribute(5, "style", Style);
        // Dots of radius 2.5 sit at x 3, 12 and 21 on y 12, so the outer edges reach 0.5 and 23.5
        // within the 24-unit box.
        builder.AddMarkupContent(6,
            "<circle cx=\"3\" cy=\"12\" r=\"2.5\"></circle>\n" +
            "    <circle cx=\"12\" cy=\"12\" r=\"2.5\"></circle>\n" +
            "    <circle cx=\"21\" cy=\"12\" r=\"2.5\"></circle>");
        builder.CloseElement();
    }
}
