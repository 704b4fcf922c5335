using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace Oblalix.Web.Foundation.Components;

/// <summary>
/// Wraps ChildContent in a div whose padding is chosen by PaddingMode; 14px is the base unit and
/// 7px is half of it.
/// </summary>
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

    /// <summary>
    /// Sequence numbers differ per branch so switching PaddingMode replaces the div instead of
    /// patching it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The enum default is checked first and gives 14px on all sides, so an unset PaddingMode
        // behaves as full padding even if the default member shares a value with another case
        // below.
        if (PaddingMode == default)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", "padding: 14px 14px");
            __builder.AddContent(2, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.AllSeven)
        {
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "style", "padding: 7px 14px");
            __builder.AddContent(5, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.None)
        {
            __builder.OpenElement(6, "div");
            __builder.AddContent(7, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.Horizontal)
        {
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "style", "padding: 0px 14px");
            __builder.AddContent(10, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.Vertical)
        {
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "style", "padding: 14px 0px");
            __builder.AddContent(13, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoTop)
        {
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "style", "padding: 0px 14px 14px 14px");
            __builder.AddContent(16, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoBottom)
        {
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "style", "padding: 14px 14px 0px 14px");
            __builder.AddContent(19, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoLeft)
        {
            // CSS order is top, right, bottom, left, so the zero in fourth place removes the left
            // side.
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "style", "padding: 14px 14px 14px 0px");
            __builder.AddContent(22, ChildContent);
            __builder.CloseElement();
        }
        else if (PaddingMode == PaddingType.NoRight)
        {
            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "style", "padding: 14px 0px 14px 14px");
            __builder.AddContent(25, ChildContent);
            __builder.CloseElement();
        }
    }
}
