namespace Oblalix.Web.Foundation;

/// <summary>
/// 数据展示主页面的基础类。
/// 继承自 <see cref="AppComponentBase{TService}"/>，封装了页面数据加载的标准流程：
/// 由子类实现 <see cref="FillPageDataAsync"/> 拉取数据，基类负责在合适的时机触发加载并刷新 UI。
/// </summary>
/// <typeparam name="TService">基础技术服务（Application Service）的类型</typeparam>
/// <typeparam name="TDto">单条详情数据（DTO）的类型</typeparam>
public abstract class PageComponentBase<TService, TDto> : AppComponentBase<TService>
    where TService : IApplicationService
    where TDto : class
{
    /// <summary>
    /// 当前页面加载完成后的数据结果
    /// </summary>
    protected TDto? Result { get; set; }

    /// <summary>
    /// 当 Blazor 接收到新参数（路由参数、层叠参数等）时触发。
    /// ⚠️ 关键点：Prerender（预渲染）阶段不执行异步请求，避免 SSR 阶段的竞态。
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        if (!IsInteractive)
        {
            // 仅在交互阶段加载
            return;
        }
        await LoadDataIfNeededAsync(LoadDataAsync, false, true);
    }

    /// <summary>
    /// 真正执行数据加载的方法：显示加载中、调用子类实现拉取数据、关闭加载中、最后刷新 UI。
    /// </summary>
    protected async Task LoadDataAsync()
    {
        IsLoading = true;
        Result = await FillPageDataAsync();
        IsLoading = false;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// 子类须实现的数据拉取逻辑，返回本页要展示的数据（DTO）。
    /// </summary>
    protected abstract Task<TDto?> FillPageDataAsync();
}
