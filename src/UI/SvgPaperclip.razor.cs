/*
 * Renders a stroked paperclip outline at a given size, with a grey default colour.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.UI;


public class SvgPaperclip:ComponentBase
{
    [Parameter]
    public string? Style { get; set; }
    [Parameter]
    public string Width { get; set; } = "14";

    [Parameter]
    public string Height { get; set; } = "14";

    [Parameter]
    public string Color { get; set; } = "#8c8c8c";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        // The drawing is laid out on a 16-unit grid and scaled to Width and Height.
        builder.AddAttribute(3, "viewBox", "0 0 16 16");
        builder.AddAttribute(4, "fill", "none");
        builder.AddAttribute(5, "stroke", Color);
        // The stroke width is fixed here; only colour, size and extra style are parameters.
        builder.AddAttribute(6, "stroke-width", "1.3");
        builder.AddAttribute(7, "stroke-linecap", "round");
        builder.AddAttribute(8, "stroke-linejoin", "round");
        builder.AddAttribute(9, "style", Style);
        // One continuous path of straight runs joined by arcs of radius 1.5, 2.5 and 3.5, with
        // round joins and caps.
        builder.AddMarkupContent(10, "<path d=\"M10.5 3.5l-6 6a1.5 1.5 0 002.12 2.12l5.66-5.66a2.5 2.5 0 00-3.54-3.54l-5.66 5.66a3.5 3.5 0 004.95 4.95l4.95-4.95\"></path>");
        builder.CloseElement();
    }
}
