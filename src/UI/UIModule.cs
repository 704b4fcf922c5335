/*
 * ABP module that binds AppOptions to the App configuration section and registers this assembly's
 * embedded files in the virtual file system under the Oblalix.Web.UI root. It also makes
 * BaseLocalizationResource the default localization resource, and its DependsOn declares
 * AbpStandInModule as a dependency.
 */
using Microsoft.Extensions.DependencyInjection;
using Oblalix.Web.Foundation;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;
using Oblalix.Web.AntUI;
using Volo.Abp.StandIn;

namespace Oblalix.Web.UI;

[DependsOn(typeof(AbpStandInModule))]
public class UIModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AppOptions>(context.Services.GetConfiguration().GetSection("App"));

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
