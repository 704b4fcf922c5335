/*
 * Wraps ChildContent in a div with class site-content-background and the caller's inline Style.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;
public class WhiteBackground : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string Name { get; set; }
    [Parameter]
    public string Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "site-content-background");
        // When Style is null, Blazor leaves the style attribute off instead of writing an empty
        // one.
        builder.AddAttribute(2, "style", Style);
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }
}
