using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation.Components;

/// <summary>
/// Wraps ChildContent in a div with the site-content-background class; the look comes from that
/// stylesheet class.
/// </summary>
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

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "site-content-background");
        __builder.AddContent(2, ChildContent);
        __builder.CloseElement();
    }
}
