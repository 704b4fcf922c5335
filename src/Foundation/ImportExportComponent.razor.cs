/*
 * Builds the media-service upload address once from the configured gateway and passes the
 * template-download and import callbacks to the popover markup, which shows those actions only
 * when the permission flag is true.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;

public partial class ImportExportComponent : AbpComponentBase
{
    [Parameter] public bool HasExcelImportPermission { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnDownloadExcelTemplate { get; set; }
    [Parameter] public EventCallback<UploadInfo> OnImportItems { get; set; }
    [Inject] IOptions<AppOptions> Options { get; set; }

    public string UploadServiceUrl { get; set; }
    protected override void OnInitialized()
    {
        base.OnInitialized();
        LocalizationResource = typeof(BaseLocalizationResource);
        // The trailing slash is trimmed first, so a gateway value ending in "/" still gives one
        // slash before "api".
        UploadServiceUrl = Options.Value.GatewayUrl.RemovePostFix("/") + "/api/media-service/file/upload";
    }

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // A permission value passed as null is set to false before the base applies the
        // parameters.
        if (parameters.TryGetValue<bool?>(nameof(HasExcelImportPermission), out var value) && !value.HasValue)
        {
            HasExcelImportPermission = false;
        }

        await base.SetParametersAsync(parameters);
    }
}
