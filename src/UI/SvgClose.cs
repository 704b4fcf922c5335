/*
 * Renders a small stroked X icon whose size, colour and line width come from parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.UI;


public class SvgClose:ComponentBase
{
    [Parameter]
    public string? Style { get; set; }
    [Parameter]
    public string Width { get; set; } = "8";

    [Parameter]
    public string Height { get; set; } = "8";

    [Parameter]
    public string Color { get; set; } = "currentColor";

    [Parameter]
    public string StrokeWidth { get; set; } = "2";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        // Width and Height are strings passed straight to the svg element; the 12-unit viewBox
        // drawing scales to them.
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 12 12");
        builder.AddAttribute(4, "fill", "none");
        // The default "currentColor" makes the icon follow the surrounding text colour.
        builder.AddAttribute(5, "stroke", Color);
        builder.AddAttribute(6, "stroke-width", StrokeWidth);
        builder.AddAttribute(7, "stroke-linecap", "round");
        builder.AddAttribute(8, "style", Style);
        // Two diagonals from corner to corner, each inset 2 units inside the 12-unit box, with
        // round caps from the attribute above.
        builder.AddMarkupContent(9, "<path d=\"M2 2L10 10M10 2L2 10\"></path>");
        builder.CloseElement();
    }
}
