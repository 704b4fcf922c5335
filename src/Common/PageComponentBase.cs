/*
 * Base for single-record pages. After base initialization, LoadDataAsync is handed to
 * LoadDataIfNeededAsync. LoadDataAsync sets IsLoading around the abstract FillPageDataAsync,
 * stores the result in Result and requests a re-render.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace Oblalix.Web.Common;

public abstract class PageComponentBase<TService, TDto> : AppComponentBase<TService>
    where TService : IApplicationService where TDto : class
{
    protected abstract Task<TDto> FillPageDataAsync();

    protected TDto Result { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await LoadDataIfNeededAsync(LoadDataAsync, updateState: false);
    }

    /// <summary>
    /// 数据填充
    /// </summary>
    protected async Task LoadDataAsync()
    {
        IsLoading = true;

        Result = await FillPageDataAsync();

        IsLoading = false;

        // InvokeAsync runs StateHasChanged on the renderer's synchronization context, which
        // matters when this continues after an await.
        await InvokeAsync(() =>
        {
            StateHasChanged();
        });
    }
}
