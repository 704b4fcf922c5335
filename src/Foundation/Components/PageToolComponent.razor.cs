/*
 * Renders a page-tools control: a large text-style button showing an inline SVG icon, which opens
 * an Ant Design Popover. The popover shows a fixed heading with PageUrl beneath it, followed by
 * whatever ChildContent the caller passes, so pages can add their own tools under the link. The
 * button sits in a Space container set to small spacing and baseline alignment, with a vertical
 * Divider as the separator between items.
 */
using AntDesign;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using OneOf;
using Volo.Abp.AspNetCore.Components;


namespace Oblalix.Web.Foundation.Components;

public class PageToolComponent : AbpComponentBase
{


    public PageToolComponent()
    {
        // Points the base class's localizer at BaseLocalizationResource, so strings looked up
        // through this component resolve from that resource.
        LocalizationResource = typeof(BaseLocalizationResource);
    }
    [Parameter]
    public string PageUrl { get; set; }

    [Parameter]
    public string PageUniqueId { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Space>(0);
        // The cast is needed because the value is passed as object while Size is typed as OneOf. A
        // bare SpaceSize would be boxed as the wrong type and fail when the parameter is assigned,
        // since the implicit OneOf conversion only applies when the target type is known at
        // compile time.
        builder.AddComponentParameter(1, "Size", (OneOf<SpaceSize, string, (string, string)>)SpaceSize.Small);
        builder.AddComponentParameter(2, "Align", SpaceAlign.Baseline);
        // Split is rendered between adjacent space items, so the divider shows only when more than
        // one SpaceItem is present.
        builder.AddAttribute(3, "Split", (RenderFragment)(splitBuilder =>
        {
            splitBuilder.OpenComponent<Divider>(4);
            splitBuilder.AddComponentParameter(5, "Type", DividerType.Vertical);
            splitBuilder.CloseComponent();
        }));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(spaceBuilder =>
        {
            spaceBuilder.OpenComponent<SpaceItem>(7);
            spaceBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<Popover>(9);
                itemBuilder.AddAttribute(10, "ContentTemplate", (RenderFragment)(popoverBuilder =>
                {
                    popoverBuilder.OpenElement(11, "div");
                    popoverBuilder.AddMarkupContent(12, "<h4>本页链接：</h4>\r\n                        ");
                    popoverBuilder.OpenElement(13, "p");
                    // PageUrl is added as text content, so it is HTML-encoded rather than parsed
                    // as markup, and a null value leaves the paragraph empty.
                    popoverBuilder.AddContent(14, PageUrl);
                    popoverBuilder.CloseElement();
                    popoverBuilder.CloseElement();
                    popoverBuilder.AddMarkupContent(15, "                    \r\n                    ");
                    popoverBuilder.OpenElement(16, "div");
                    // ChildContent goes in its own div after the link block, and a null
                    // ChildContent leaves that div empty.
                    popoverBuilder.AddContent(17, ChildContent);
                    popoverBuilder.CloseElement();
                }));
                itemBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(triggerBuilder =>
                {
                    triggerBuilder.OpenComponent<Button>(19);
                    triggerBuilder.AddComponentParameter(20, "Type", ButtonType.Text);
                    triggerBuilder.AddComponentParameter(21, "Size", ButtonSize.Large);
                    triggerBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        // The SVG uses a fixed grey stroke and fill with 1em sizing, so it scales
                        // with the button's font size but does not follow the text color.
                        buttonBuilder.AddMarkupContent(23, "<svg viewBox=\"0 0 20 16\" width=\"1em\" height=\"1em\" fill=\"none\" stroke=\"#999\" stroke-width=\"1.5\" stroke-linecap=\"round\" stroke-linejoin=\"round\"><line x1=\"1\" y1=\"4.5\" x2=\"19\" y2=\"4.5\"></line>\r\n    <rect x=\"12.5\" y=\"2.5\" width=\"4\" height=\"4\" fill=\"#999\" stroke=\"none\"></rect>\r\n    <line x1=\"1\" y1=\"11.5\" x2=\"19\" y2=\"11.5\"></line>\r\n    <rect x=\"4.5\" y=\"9.5\" width=\"4\" height=\"4\" fill=\"#999\" stroke=\"none\"></rect></svg>");
                    }));
                    triggerBuilder.CloseComponent();
                }));
                itemBuilder.CloseComponent();
            }));
            spaceBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
