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

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "site-content-background");
        __builder.AddAttribute(2, "style", Style);
        __builder.AddContent(3, ChildContent);
        __builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }
}
