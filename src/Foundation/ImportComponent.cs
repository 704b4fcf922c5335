/*
 * Renders a small Excel import button whose hover popover offers two actions: downloading a
 * template and uploading a file. The component does neither job itself. The download button raises
 * OnDownloadExcelTemplate for the parent to handle. The upload control posts the chosen file to
 * the media service upload endpoint behind the gateway, then hands each completed UploadInfo to
 * OnImportItems so the parent can process the result. The endpoint is computed once in
 * OnInitialized from the injected AppOptions, so the upload action depends on that running before
 * the first render.
 */
namespace Oblalix.Web.Foundation;

using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components;
using Microsoft.Extensions.Options;

public class ImportComponent : AbpComponentBase
{
    /// <summary>
    /// Not a component parameter. It stays empty until OnInitialized fills it from the gateway
    /// setting, and the upload control reads it during rendering.
    /// </summary>
    public string UploadServiceUrl { get; set; } = string.Empty;

    [Parameter]
    public EventCallback<UploadInfo> OnImportItems { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnDownloadExcelTemplate { get; set; }

    [Inject] private IOptions<AppOptions> Options { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Assigned before the first render so that the L lookups in BuildRenderTree resolve
        // against BaseLocalizationResource.
        LocalizationResource = typeof(BaseLocalizationResource);
        // The trailing slash is trimmed before appending the path so the two never join with a
        // doubled slash. For example, a gateway value ending in ".../gw/" becomes
        // ".../gw/api/media-service/file/upload".
        UploadServiceUrl = Options.Value.GatewayUrl.RemovePostFix("/") + "/api/media-service/file/upload";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Popover>(0);
        // The popover opens on hover over the outer button, so that button needs no click handler
        // of its own.
        builder.AddComponentParameter(1, "Trigger", new[] { Trigger.Hover });
        builder.AddAttribute(2, "ContentTemplate", (RenderFragment)((contentBuilder) =>
        {
            contentBuilder.OpenElement(3, "div");
            contentBuilder.AddAttribute(4, "class", "twill");
            contentBuilder.AddAttribute(5, "b-8nquedilzb");
            contentBuilder.OpenElement(6, "div");
            contentBuilder.AddAttribute(7, "b-8nquedilzb");
            contentBuilder.AddMarkupContent(8, "<h4 b-8nquedilzb>下载Excel模板：</h4>\r\n                ");
            contentBuilder.OpenComponent<Button>(9);
            contentBuilder.AddComponentParameter(10, "Type", ButtonType.Primary);
            contentBuilder.AddComponentParameter(11, "Size", ButtonSize.Small);
            contentBuilder.AddComponentParameter(12, "Icon", "download");
            // Forwards the click to the parent callback without passing along the mouse event
            // arguments. If no callback is bound, the click has no effect.
            contentBuilder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDownloadExcelTemplate.InvokeAsync()));
            contentBuilder.AddAttribute(14, "ChildContent", (RenderFragment)((downloadButtonBuilder) =>
            {
                downloadButtonBuilder.AddContent(15, L["Action:DownloadExcelTemplate"]);
            }));
            contentBuilder.CloseComponent();
            contentBuilder.CloseElement();
            contentBuilder.AddMarkupContent(16, "\r\n            ");
            contentBuilder.OpenElement(17, "div");
            contentBuilder.AddAttribute(18, "b-8nquedilzb");
            contentBuilder.AddMarkupContent(19, "<h4 b-8nquedilzb>导入Excel数据：</h4>\r\n                ");
            contentBuilder.OpenComponent<Upload>(20);
            contentBuilder.AddComponentParameter(21, "Action", UploadServiceUrl);
            // The uploaded file is sent under the form field name "files", which the upload
            // endpoint must expect.
            contentBuilder.AddComponentParameter(22, "Name", "files");
            // Each finished single-file upload is passed unchanged to the parent. The parent reads
            // the server's response from the UploadInfo and decides how to import it.
            contentBuilder.AddComponentParameter(23, "OnSingleCompleted", EventCallback.Factory.Create<UploadInfo>(this, async (UploadInfo e) => await OnImportItems.InvokeAsync(e)));
            contentBuilder.AddAttribute(24, "ChildContent", (RenderFragment)((uploadBuilder) =>
            {
                uploadBuilder.OpenComponent<Button>(25);
                uploadBuilder.AddComponentParameter(26, "Type", ButtonType.Primary);
                uploadBuilder.AddComponentParameter(27, "Size", ButtonSize.Small);
                uploadBuilder.AddComponentParameter(28, "Icon", "upload");
                uploadBuilder.AddAttribute(29, "ChildContent", (RenderFragment)((uploadButtonBuilder) =>
                {
                    uploadButtonBuilder.AddContent(30, L["Action:ExcelImport"]);
                }));
                uploadBuilder.CloseComponent();
            }));
            contentBuilder.CloseComponent();
            contentBuilder.CloseElement();
            contentBuilder.CloseElement();
        }));
        // The visible trigger is a default-style small button that reuses the same import label as
        // the upload button inside the popover.
        builder.AddAttribute(31, "ChildContent", (RenderFragment)((popoverBuilder) =>
        {
            popoverBuilder.OpenComponent<Button>(32);
            popoverBuilder.AddComponentParameter(33, "Type", ButtonType.Default);
            popoverBuilder.AddComponentParameter(34, "Size", ButtonSize.Small);
            popoverBuilder.AddAttribute(35, "ChildContent", (RenderFragment)((buttonBuilder) =>
            {
                buttonBuilder.AddContent(36, L["Action:ExcelImport"]);
            }));
            popoverBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
