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

    /// <summary>
    /// Each tag is emitted only for a non-blank value, so omitted parameters leave the head
    /// untouched.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Without a title no PageTitle is rendered, and the document keeps whatever title it had.
        if (!string.IsNullOrWhiteSpace(Title))
        {
            __builder.OpenComponent<PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(2, Title);
            }));
            __builder.CloseComponent();
        }

        __builder.OpenComponent<HeadContent>(3);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) =>
        {
            if (!string.IsNullOrWhiteSpace(Description))
            {
                __builder2.OpenElement(5, "meta");
                __builder2.AddAttribute(6, "name", "description");
                __builder2.AddAttribute(7, "content", Description);
                __builder2.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(BaiduVerification))
            {
                __builder2.OpenElement(8, "meta");
                __builder2.AddAttribute(9, "name", "baidu-site-verification");
                __builder2.AddAttribute(10, "content", BaiduVerification);
                __builder2.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(SoVerification))
            {
                __builder2.OpenElement(11, "meta");
                __builder2.AddAttribute(12, "name", "360-site-verification");
                __builder2.AddAttribute(13, "content", SoVerification);
                __builder2.CloseElement();
            }

            // MobileDeviceAccess is a cascading value; null, meaning no ancestor supplied it,
            // counts as not mobile.
            if (MobileDeviceAccess == true)
            {
                __builder2.AddMarkupContent(14, "<meta name=\"browsermode\" content=\"application\">");
            }

            // A null NoIndex and false behave the same: no robots tag is written.
            if (NoIndex.HasValue)
            {
                if (NoIndex == true)
                {
                    __builder2.AddMarkupContent(15, "<meta name=\"robots\" content=\"noindex\">");
                }
            }
        }));
        __builder.CloseComponent();
    }
}
