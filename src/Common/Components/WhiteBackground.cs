/*
 * Wraps ChildContent in a div with the site-content-background CSS class, leaving its look to
 * whatever stylesheet defines that class; OnInitialized only calls the base.
 */
using Microsoft.AspNetCore.Components;

namespace Oblalix.Web.Common.Components;

public class WhiteBackground : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// 组件名字
    /// </summary>
    [Parameter]
    public string Name { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "site-content-background");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();

    }
}
