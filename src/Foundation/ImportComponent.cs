namespace Oblalix.Web.Foundation;

using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components;
using Microsoft.Extensions.Options;

public class ImportComponent : AbpComponentBase
{
    public string UploadServiceUrl { get; set; } = string.Empty;

    [Parameter]
    public EventCallback<AntDesign.UploadInfo> OnImportItems { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnDownloadExcelTemplate { get; set; }

    [Inject] private IOptions<AppOptions> Options { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        LocalizationResource = typeof(BaseLocalizationResource);
        UploadServiceUrl = Options.Value.GatewayUrl.RemovePostFix("/") + "/api/media-service/file/upload";
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Popover>(0);
        __builder.AddComponentParameter(1, "Trigger", new[] { Trigger.Hover });
        __builder.AddAttribute(2, "ContentTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenElement(3, "div");
            __builder2.AddAttribute(4, "class", "twill");
            __builder2.AddAttribute(5, "b-8nquedilzb");
            __builder2.OpenElement(6, "div");
            __builder2.AddAttribute(7, "b-8nquedilzb");
            __builder2.AddMarkupContent(8, "<h4 b-8nquedilzb>下载Excel模板：</h4>\r\n                ");
            __builder2.OpenComponent<Button>(9);
            __builder2.AddComponentParameter(10, "Type", (ButtonType?)(ButtonType.Primary));
            __builder2.AddComponentParameter(11, "Size", (ButtonSize)(ButtonSize.Small));
            __builder2.AddComponentParameter(12, "Icon", "download");
            __builder2.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnDownloadExcelTemplate.InvokeAsync()));
            __builder2.AddAttribute(14, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(15, L["Action:DownloadExcelTemplate"]);
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(16, "\r\n            ");
            __builder2.OpenElement(17, "div");
            __builder2.AddAttribute(18, "b-8nquedilzb");
            __builder2.AddMarkupContent(19, "<h4 b-8nquedilzb>导入Excel数据：</h4>\r\n                ");
            __builder2.OpenComponent<Upload>(20);
            __builder2.AddComponentParameter(21, "Action", UploadServiceUrl);
            __builder2.AddComponentParameter(22, "Name", "files");
            __builder2.AddComponentParameter(23, "OnSingleCompleted", EventCallback.Factory.Create<AntDesign.UploadInfo>(this, async (AntDesign.UploadInfo e) => await OnImportItems.InvokeAsync(e)));
            __builder2.AddAttribute(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.OpenComponent<Button>(25);
                __builder3.AddComponentParameter(26, "Type", (ButtonType?)(ButtonType.Primary));
                __builder3.AddComponentParameter(27, "Size", (ButtonSize)(ButtonSize.Small));
                __builder3.AddComponentParameter(28, "Icon", "upload");
                __builder3.AddAttribute(29, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                {
                    __builder4.AddContent(30, L["Action:ExcelImport"]);
                }));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        __builder.AddAttribute(31, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<Button>(32);
            __builder2.AddComponentParameter(33, "Type", (ButtonType?)(ButtonType.Default));
            __builder2.AddComponentParameter(34, "Size", (ButtonSize)(ButtonSize.Small));
            __builder2.AddAttribute(35, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(36, L["Action:ExcelImport"]);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
