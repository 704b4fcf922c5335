/*
 * Gives a component an injected application service of the chosen type as AppService.
 */
using Volo.Abp.Application.Services;

namespace Oblalix.Web.Foundation;
using Microsoft.AspNetCore.Components;

public class AppComponentBase<TService> : AppComponentBasic
    where TService : IApplicationService
{
    [Inject]
    protected TService AppService { get; set; }
}
