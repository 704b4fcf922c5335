/*
 * Wraps ChildContent in a div whose inline padding is chosen by PaddingMode, using 14px spacing
 * and a reduced 7px vertical spacing for All. BuildRenderTree checks the modes one after another
 * and returns after the first match, so each handled mode renders one div. A PaddingMode value
 * that matches no branch renders nothing at all, not even the child content. Each branch has its
 * own sequence numbers, so a change of mode gives the renderer different frames rather than a
 * patched attribute.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Oblalix.Net.Infrastructure;

namespace Oblalix.Web.Common.Components;

public class Padding : ComponentBase
{
    /// <summary>
    /// 内边距模式（默认四边全部）
    /// </summary>
    [Parameter]
    public PaddingType PaddingMode { get; set; }

    /// <summary>
    /// 内容
    /// </summary>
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

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // All uses 7px top and bottom, half the 14px on the sides; every other mode uses 14px on
        // each side it pads.
        if (PaddingMode == PaddingType.All)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "padding: 7px 14px");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
            return;
        }
        if (PaddingMode == PaddingType.None)
        {
            builder.OpenElement(3, "div");
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
            return;
        }
        if (PaddingMode == PaddingType.Horizontal)
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "padding: 0px 14px");
            builder.AddContent(7, ChildContent);
            builder.CloseElement();
            return;
        }
        if (PaddingMode == PaddingType.Vertical)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "padding: 14px 0px");
            builder.AddContent(10, ChildContent);
            builder.CloseElement();
            return;
        }
        if (PaddingMode == PaddingType.NoTop)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "padding: 0px 14px 14px 14px");
            builder.AddContent(13, ChildContent);
            builder.CloseElement();
            return;
        }
        if (PaddingMode == PaddingType.NoBottom)
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "padding: 14px 14px 0px 14px");
            builder.AddContent(16, ChildContent);
            builder.CloseElement();
            return;
        }
        // The No<Side> modes zero only the named side: NoLeft gives top 14, right 14, bottom 14,
        // left 0, in CSS clockwise order.
        if (PaddingMode == PaddingType.NoLeft)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "padding: 14px 14px 14px 0px");
            builder.AddContent(19, ChildContent);
            builder.CloseElement();
            return;
        }
        if (PaddingMode == PaddingType.NoRight)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "style", "padding: 14px 0px 14px 14px");
            builder.AddContent(22, ChildContent);
            builder.CloseElement();
            return;
        }
    }
}
