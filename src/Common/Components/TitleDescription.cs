/*
 * Writes page head data: the browser title through PageTitle, and meta tags through HeadContent,
 * each only when its input is present. Description and the two site-verification codes become
 * name/content meta tags when they are not null, empty or whitespace. A browsermode meta tag is
 * added when the cascaded MobileDeviceAccess is true, and a robots noindex tag when NoIndex is
 * true; for both flags, null behaves the same as false. The HeadContent block is always rendered,
 * even when it ends up empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Oblalix.Web.Common.Components;

public class TitleDescription : ComponentBase
{
    /// <summary>
    /// 标题
    /// </summary>
    [Parameter]
    public string Title { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    [Parameter]
    public string Description { get; set; }

    /// <summary>
    /// 百度统计
    /// </summary>
    [Parameter]
    public string BaiduVerification { get; set; }

    /// <summary>
    /// 360统计
    /// </summary>
    [Parameter]
    public string SoVerification { get; set; }

    /// <summary>
    /// 是否为移动设备访问（手机、pad等等）
    /// </summary>
    [CascadingParameter(Name = "MobileDeviceAccess")]
    public bool? MobileDeviceAccess { get; set; }
    /// <summary>
    /// 禁止被搜索网站爬虫索引
    /// </summary>
    [Parameter]
    public bool? NoIndex { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A blank Title renders no PageTitle at all, rather than an empty one.
        if (!string.IsNullOrWhiteSpace(Title))
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)((titleBuilder) =>
            {
                titleBuilder.AddContent(2, Title);
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<HeadContent>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)((headBuilder) =>
        {
            if (!string.IsNullOrWhiteSpace(Description))
            {
                headBuilder.OpenElement(5, "meta");
                headBuilder.AddAttribute(6, "name", "description");
                // Values passed through AddAttribute are encoded by the renderer; the fixed tags
                // further down use raw markup because they carry no input.
                headBuilder.AddAttribute(7, "content", Description);
                headBuilder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(BaiduVerification))
            {
                headBuilder.OpenElement(8, "meta");
                headBuilder.AddAttribute(9, "name", "baidu-site-verification");
                headBuilder.AddAttribute(10, "content", BaiduVerification);
                headBuilder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(SoVerification))
            {
                headBuilder.OpenElement(11, "meta");
                headBuilder.AddAttribute(12, "name", "360-site-verification");
                headBuilder.AddAttribute(13, "content", SoVerification);
                headBuilder.CloseElement();
            }

            if (MobileDeviceAccess == true)
            {
                headBuilder.AddMarkupContent(14, "<meta name=\"browsermode\" content=\"application\">");
            }

            // Only an explicit true emits the tag; null and false both add nothing.
            if (NoIndex.HasValue)
            {
                if (NoIndex == true)
                {
                    headBuilder.AddMarkupContent(15, "<meta name=\"robots\" content=\"noindex\">");
                }
            }
        }));
        builder.CloseComponent();
    }
}
