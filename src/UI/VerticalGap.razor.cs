/*
 * Renders an empty div whose height is HeightPx pixels, used as vertical spacing.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.UI;


public class VerticalGap:ComponentBase
{
    [Parameter]
    public int HeightPx { get; set; } = 1;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // For example, HeightPx 8 gives "height: 8px;"; the default is 1px.
        builder.AddAttribute(1, "style", $"height: {HeightPx}px;");
        builder.CloseElement();
    }
}
