/*
 * Base for detail pages. It sets the page title and then lets PageComponentBase load the page
 * data.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Volo.Abp.Application.Services;

namespace Oblalix.Web.Common;

/// <summary>
/// 详细页面基类
/// </summary>
/// <typeparam name="TService"></typeparam>
/// <typeparam name="TDto"></typeparam>
public abstract class EditComponentBase<TService, TDto> : PageComponentBase<TService, TDto>
    where TService : IApplicationService where TDto : class
{
    protected Guid EditingEntityId;
    
    protected override async Task OnInitializedAsync()
    {
        // For example, SubTitle "Order" and AppTitle "Admin" give "Order-Admin". The title is set
        // before the base load starts.
        PageTitle = string.Format("{0}-{1}", SubTitle, LayoutState.AppTitle);
        await base.OnInitializedAsync();
    }
}
