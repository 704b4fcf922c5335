// Stand-in for ABP's Volo.Abp.AspNetCore.Components package (not served here): the component base
// with the members this library calls: L, LocalizationResource, Logger, AuthorizationService and
// ObjectMapper.
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Volo.Abp.Authorization;
using Volo.Abp.Localization;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AspNetCore.Components;

public abstract class AbpComponentBase : ComponentBase
{
    private IStringLocalizer _localizer;

    [Inject]
    private IServiceProvider Services { get; set; }

    /// <summary>
    /// The resource whose texts L reads; when null, AbpLocalizationOptions.DefaultResourceType.
    /// </summary>
    protected Type LocalizationResource { get; set; }

    protected IStringLocalizer L => _localizer ??= CreateLocalizer();

    protected ILogger Logger => Services.GetService<ILoggerFactory>()?.CreateLogger(GetType().FullName!) ?? NullLogger.Instance;

    protected AbpAuthorizationService AuthorizationService => Services.GetRequiredService<AbpAuthorizationService>();

    protected IObjectMapper ObjectMapper => Services.GetRequiredService<IObjectMapper>();

    private IStringLocalizer CreateLocalizer()
    {
        var resource = LocalizationResource ?? Services.GetRequiredService<IOptions<AbpLocalizationOptions>>().Value.DefaultResourceType;
        return Services.GetRequiredService<IStringLocalizerFactory>().Create(resource);
    }
}
