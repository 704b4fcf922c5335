using Oblalix.Web.Foundation;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;
using Volo.Abp.Validation.Localization;
using Oblalix.Web.AntUI;

namespace Oblalix.Web.UI;

public class UIModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {

        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<UIModule>("Oblalix.Web.UI");
        });
        Configure<AbpLocalizationOptions>(options =>
        {
            options.DefaultResourceType = typeof(BaseLocalizationResource);
        });
    }
}
