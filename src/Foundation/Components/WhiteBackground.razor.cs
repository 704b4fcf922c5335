/*
 * Wraps ChildContent in a div with class site-content-background. The background comes from a
 * stylesheet, because no inline style is set here.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation.Components;

public class WhiteBackground : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string Name { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "site-content-background");
        // A null ChildContent renders an empty div that still carries the background class.
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}
