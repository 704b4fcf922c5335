/*
 * Wraps ChildContent in a div whose inline padding is chosen by PaddingMode. It uses 14px as the
 * full spacing step and 7px as the half step. Each mode emits its own div with distinct sequence
 * numbers, so switching modes replaces the wrapper instead of patching its style.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace Oblalix.Web.Foundation.Components;

public class Padding : ComponentBase
{
    [Parameter]
    public PaddingType PaddingMode { get; set; }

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
        // An unset PaddingMode equals default, the enum's zero value, and gets 14px on all four
        // sides. A value that matches none of the branches renders nothing, not even ChildContent.
        if (PaddingMode == default)
        {
            builder.OpenElement(0, "div");
            // Two-value CSS shorthand is vertical then horizontal, so this gives 14px top and
            // bottom and 14px left and right.
            builder.AddAttribute(1, "style", "padding: 14px 14px");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.AllSeven)
        {
            builder.OpenElement(3, "div");
            // Half vertical padding: 7px top and bottom, 14px left and right.
            builder.AddAttribute(4, "style", "padding: 7px 14px");
            builder.AddContent(5, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.None)
        {
            // No style attribute is set, so the div adds no padding of its own.
            builder.OpenElement(6, "div");
            builder.AddContent(7, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.Horizontal)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "padding: 0px 14px");
            builder.AddContent(10, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.Vertical)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "padding: 14px 0px");
            builder.AddContent(13, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoTop)
        {
            builder.OpenElement(14, "div");
            // Four values run top, right, bottom, left, so here the top is 0 and the other three
            // sides are 14px.
            builder.AddAttribute(15, "style", "padding: 0px 14px 14px 14px");
            builder.AddContent(16, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoBottom)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "padding: 14px 14px 0px 14px");
            builder.AddContent(19, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoLeft)
        {
            builder.OpenElement(20, "div");
            // Only the left side is 0, and NoRight below mirrors this by setting the right side to
            // 0.
            builder.AddAttribute(21, "style", "padding: 14px 14px 14px 0px");
            builder.AddContent(22, ChildContent);
            builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoRight)
        {
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "style", "padding: 14px 0px 14px 14px");
            builder.AddContent(25, ChildContent);
            builder.CloseElement();
        }
    }
}
