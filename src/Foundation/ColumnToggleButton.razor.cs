/*
 * Renders an icon button with a tooltip that forwards clicks to the parent. The parent owns the
 * Hidden state and must flip it in OnClick; the button never changes Hidden itself.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Oblalix.Web.Foundation;

public class ColumnToggleButton : ComponentBase
{
    [Parameter]
    public bool Hidden { get; set; }

    [Parameter]
    public EventCallback OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tooltip>(0);
        // Both the tooltip text and the icon describe what a click will do.
        builder.AddAttribute(1, "Title", Hidden ? "显示更多列" : "隐藏更多列");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.OpenComponent<Button>(3);
            tooltipBuilder.AddAttribute(4, "Type", ButtonType.Default);
            tooltipBuilder.AddAttribute(5, "Size", ButtonSize.Default);
            // The mouse arguments are dropped, and OnClick is raised without any.
            tooltipBuilder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            tooltipBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(buttonBuilder =>
            {
                buttonBuilder.OpenComponent<Icon>(8);
                // When Hidden is true the open eye is shown, inviting the user to reveal the
                // columns; otherwise the crossed-out eye is shown.
                buttonBuilder.AddAttribute(9, "Type", Hidden ? IconType.Outline.Eye : IconType.Outline.EyeInvisible);
                buttonBuilder.CloseComponent();
            }));
            tooltipBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
