namespace Oblalix.Web.Foundation;

/// <summary>
/// 编辑组件的基础类。
/// 继承自 <see cref="PageComponentBase{TService,TDto}"/>，并提供当前正在编辑的实体 ID 字段。
/// </summary>
/// <typeparam name="TService">基础技术服务（Application Service）的类型</typeparam>
/// <typeparam name="TDto">单条详情数据（DTO）的类型</typeparam>
public abstract class EditComponentBase<TService, TDto> : PageComponentBase<TService, TDto>
    where TService : IApplicationService
    where TDto : class
{
    /// <summary>
    /// 当前正在编辑的实体 ID
    /// </summary>
    protected Guid EditingEntityId;

    /// <summary>
    /// 组件初始化时执行：先设置页面标题，再调用基类的初始化逻辑
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        PageTitle = $"{SubTitle}-{LayoutState.AppTitle}";
        await base.OnInitializedAsync();
    }
}
