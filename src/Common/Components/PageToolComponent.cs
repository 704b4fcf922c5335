/*
 * Renders a small toolbar: an AntDesign Space with vertical dividers between items, holding one
 * item. That item is a small link-style button with the Experiment icon, wrapped in a Popover. The
 * popover shows a heading, the PageUrl text, and below it whatever ChildContent the parent
 * supplies. The constructor points the ABP localization resource at BaseLocalizationResource, so
 * localized text looked up through the base class resolves against it.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Oblalix.Web.Common.Localization;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Common.Components;

public class PageToolComponent : AbpComponentBase
{
    [Parameter]
    public string PageUrl { get; set; }

    [Parameter]
    public string PageUniqueId { get; set; }
    [Parameter]
    public RenderFragment ChildContent { get; set; }

    public PageToolComponent()
    {
        LocalizationResource = typeof(BaseLocalizationResource);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Space>(0);
        // Space's Size parameter is a OneOf union, so the enum value has to be cast to exactly
        // that union type to match the parameter.
        builder.AddComponentParameter(1, "Size", (OneOf.OneOf<SpaceSize, string, (string, string)>)(SpaceSize.Small));
        builder.AddComponentParameter(2, "Align", SpaceAlign.Center);
        builder.AddAttribute(3, "Split", (RenderFragment)((splitBuilder) =>
        {
            splitBuilder.OpenComponent<Divider>(4);
            splitBuilder.AddComponentParameter(5, "Type", DividerType.Vertical);
            splitBuilder.CloseComponent();
        }));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)((spaceBuilder) =>
        {
            spaceBuilder.OpenComponent<SpaceItem>(7);
            spaceBuilder.AddAttribute(8, "ChildContent", (RenderFragment)((itemBuilder) =>
            {
                itemBuilder.OpenComponent<Popover>(9);
                itemBuilder.AddAttribute(10, "ContentTemplate", (RenderFragment)((popoverBuilder) =>
                {
                    popoverBuilder.OpenElement(11, "div");
                    // The heading is raw markup and is emitted without HTML-encoding; PageUrl
                    // below goes through AddContent and is encoded.
                    popoverBuilder.AddMarkupContent(12, "<h4>本页链接：</h4>\n                        ");
                    popoverBuilder.OpenElement(13, "p");
                    popoverBuilder.AddContent(14, PageUrl);
                    popoverBuilder.CloseElement();
                    popoverBuilder.CloseElement();
                    popoverBuilder.AddMarkupContent(15, "                    \n                    ");
                    popoverBuilder.OpenElement(16, "div");
                    popoverBuilder.AddContent(17, ChildContent);
                    popoverBuilder.CloseElement();
                }));
                // The button is the Popover's child content, so it serves as the element that
                // triggers the popover.
                itemBuilder.AddAttribute(18, "ChildContent", (RenderFragment)((triggerBuilder) =>
                {
                    triggerBuilder.OpenComponent<Button>(19);
                    triggerBuilder.AddComponentParameter(20, "Type", ButtonType.Link);
                    triggerBuilder.AddComponentParameter(21, "Size", ButtonSize.Small);
                    triggerBuilder.AddComponentParameter(22, "Icon", IconType.Outline.Experiment);
                    triggerBuilder.CloseComponent();
                }));
                itemBuilder.CloseComponent();
            }));
            spaceBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
