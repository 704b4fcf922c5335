/*
 * Renders Text as a single dark, medium-weight span that never wraps, for labelling a filter; Text
 * defaults to empty, so an unset label renders an empty span.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common.Components;

public class FilterLabel : ComponentBase
{
    [Parameter]
    public string Text { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddAttribute(1, "style", "color: rgba(0,0,0,0.88); white-space: nowrap; font-weight: 500;");
        builder.AddContent(2, Text);
        builder.CloseElement();
    }
}
