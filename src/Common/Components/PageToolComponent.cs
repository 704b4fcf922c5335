using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Oblalix.Web.Common.Localization;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Common.Components;

/// <summary>
/// A small link button that opens a popover showing PageUrl, with ChildContent below it.
/// </summary>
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
        // Localized strings come from BaseLocalizationResource, though the popover heading is
        // hard-coded text.
        LocalizationResource = typeof(BaseLocalizationResource);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Space>(0);
        // The explicit OneOf cast is required because the Size parameter takes OneOf<SpaceSize,
        // string, (string, string)>, and the renderer does no implicit conversion.
        __builder.AddComponentParameter(1, "Size", (OneOf.OneOf<SpaceSize, string, (string, string)>)(SpaceSize.Small));
        __builder.AddComponentParameter(2, "Align", SpaceAlign.Center);
        // Split is drawn between items, so with the single SpaceItem here no divider shows.
        __builder.AddAttribute(3, "Split", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Divider>(4);
            __builder2.AddComponentParameter(5, "Type", DividerType.Vertical);
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(6, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<SpaceItem>(7);
            __builder2.AddAttribute(8, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Popover>(9);
                __builder3.AddAttribute(10, "ContentTemplate", (RenderFragment)((__builder4) =>
                {
                    __builder4.OpenElement(11, "div");
                    __builder4.AddMarkupContent(12, "<h4>本页链接：</h4>\n                        ");
                    __builder4.OpenElement(13, "p");
                    __builder4.AddContent(14, PageUrl);
                    __builder4.CloseElement();
                    __builder4.CloseElement();
                    __builder4.AddMarkupContent(15, "                    \n                    ");
                    __builder4.OpenElement(16, "div");
                    __builder4.AddContent(17, ChildContent);
                    __builder4.CloseElement();
                }));
                __builder3.AddAttribute(18, "ChildContent", (RenderFragment)((__builder4) =>
                {
                    __builder4.OpenComponent<Button>(19);
                    // Type is nullable, so the value is cast to ButtonType? to match the
                    // parameter.
                    __builder4.AddComponentParameter(20, "Type", (ButtonType?)ButtonType.Link);
                    __builder4.AddComponentParameter(21, "Size", ButtonSize.Small);
                    __builder4.AddComponentParameter(22, "Icon", IconType.Outline.Experiment);
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
