/*
 * Wraps child content in a div whose inline padding is chosen by PaddingMode. Each mode renders
 * through RenderBox with its own block of three sequence numbers. Changing the mode therefore
 * yields a frame with a different sequence, which the renderer treats as a different element
 * rather than patching the old one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.UI;


public class Padding:ComponentBase
{
    [Parameter]
    public PaddingType PaddingMode { get; set; }
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string? Name { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    /// <summary>
    /// A PaddingMode value not listed here renders nothing, not even the child content.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        switch (PaddingMode)
        {
            case PaddingType.All:
                RenderBox(builder, 0, "padding: 14px 14px");
                break;
            case PaddingType.AllSeven:
                // CSS shorthand with two values is vertical then horizontal, so this gives 7px top
                // and bottom and 14px left and right.
                RenderBox(builder, 3, "padding: 7px 14px");
                break;
            case PaddingType.None:
                // No style attribute is written at all, only a bare div.
                RenderBox(builder, 6, null);
                break;
            case PaddingType.Horizontal:
                RenderBox(builder, 9, "padding: 0px 14px");
                break;
            case PaddingType.Vertical:
                RenderBox(builder, 12, "padding: 14px 0px");
                break;
            case PaddingType.NoTop:
                // Four values run top, right, bottom, left, so only the top padding is zero.
                RenderBox(builder, 15, "padding: 0px 14px 14px 14px");
                break;
            case PaddingType.NoBottom:
                RenderBox(builder, 18, "padding: 14px 14px 0px 14px");
                break;
            case PaddingType.NoLeft:
                RenderBox(builder, 21, "padding: 14px 14px 14px 0px");
                break;
            case PaddingType.NoRight:
                RenderBox(builder, 24, "padding: 14px 0px 14px 14px");
                break;
        }
    }

    /// <summary>
    /// Uses sequence, sequence + 1 and sequence + 2, so callers space their blocks three apart.
    /// </summary>
    private void RenderBox(RenderTreeBuilder builder, int sequence, string? style)
    {
        builder.OpenElement(sequence, "div");
        if (style is not null)
        {
            builder.AddAttribute(sequence + 1, "style", style);
        }
        builder.AddContent(sequence + 2, ChildContent);
        builder.CloseElement();
    }
}
