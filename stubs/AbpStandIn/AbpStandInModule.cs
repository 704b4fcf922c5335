// Stand-in for the ABP modules an ABP Blazor host loads and NuGet does not serve here: registers
// localization, authorization and the stand-in services of this folder.
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Volo.Abp.Authorization;
using Volo.Abp.Authorization.Permissions;
using Volo.Abp.Modularity;

namespace Volo.Abp.StandIn;

public class AbpStandInModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddLocalization();
        context.Services.AddAuthorizationCore();
        context.Services.Replace(ServiceDescriptor.Transient<IAuthorizationPolicyProvider, AbpAuthorizationPolicyProvider>());
        context.Services.AddTransient<IAuthorizationHandler, PermissionRequirementHandler>();
    }
}
