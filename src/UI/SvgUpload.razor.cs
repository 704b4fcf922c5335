/*
 * Renders a stroked upload icon, an arrow above an open tray, following the text colour by
 * default.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.UI;


public class SvgUpload : ComponentBase
{
    [Parameter]
    public string? Style { get; set; }
    [Parameter]
    public string Width { get; set; } = "14";

    [Parameter]
    public string Height { get; set; } = "14";

    [Parameter]
    public string Color { get; set; } = "currentColor";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "svg");
        builder.AddAttribute(1, "width", Width);
        builder.AddAttribute(2, "height", Height);
        builder.AddAttribute(3, "viewBox", "0 0 14 14");
        builder.AddAttribute(4, "fill", "none");
        builder.AddAttribute(5, "stroke", Color);
        builder.AddAttribute(6, "stroke-width", "1.5");
        builder.AddAttribute(7, "stroke-linecap", "round");
        builder.AddAttribute(8, "stroke-linejoin", "round");
        builder.AddAttribute(9, "style", Style);
        // The first path is a shaft from y 10 up to y 3 with a head from 4,5.5 through 7,3 to
        // 10,5.5. The second draws the tray's sides down from y 9 and joins them along the bottom
        // at y 12 with corners of radius 1.
        builder.AddMarkupContent(10,
            "<path d=\"M7 10V3M4 5.5L7 3l3 2.5\"></path>\n" +
            "    <path d=\"M2 9v2a1 1 0 001 1h8a1 1 0 001-1V9\"></path>");
        builder.CloseElement();
    }
}
