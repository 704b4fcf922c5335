/*
 * Renders an empty div whose height is HeightPx pixels, 10 by default, to add vertical space; for
 * example, HeightPx = 24 gives style "height: 24px;".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common.Components;

public class VerticalGap : ComponentBase
{
    [Parameter]
    public int HeightPx { get; set; } = 10;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", $"height: {HeightPx}px;");
        builder.CloseElement();
    }
}
