using Volo.Abp.DependencyInjection;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 创建/编辑组件的基类（无额外模型）。
/// 继承自 <see cref="AppComponentBasic"/>，自动获得本地化、权限检查、本地存储、字符串工具等能力。
/// </summary>
/// <typeparam name="TCreateInput">创建模式下的输入类型</typeparam>
public class CreateUpdateComponentBase<TCreateInput> : AppComponentBasic
    where TCreateInput : class
{
    /// <summary>
    /// 输入配置选项，包含实际要编辑的 DTO 以及是否处于创建模式（IsAddEdit）的判断逻辑。
    /// </summary>
    [Parameter]
    public virtual ExpandInputOption<TCreateInput> Options { get; set; } = null!;

    /// <summary>
    /// 参数赋值时校验 Options 不能为空；
    /// 此处统一拦截，避免调用方遗漏传参导致下游 NRE。
    /// </summary>
    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        if (Options == null)
        {
            throw new System.InvalidOperationException(GetType().Name + " 需要传入非空的 Options 参数。");
        }
    }
}

/// <summary>
/// 创建/编辑组件的基类（带额外输入模型）。
/// 在 <see cref="CreateUpdateComponentBase{TCreateInput}"/> 的基础上，
/// 额外暴露 <see cref="ExtraModels"/> 参数，用于传递创建/编辑过程中需要的关联数据
///（如级联选择的父级 Id、下拉数据源等）。
/// </summary>
/// <typeparam name="TCreateInput">创建模式下的输入/实体类型</typeparam>
/// <typeparam name="TExtraInput">额外输入模型类型</typeparam>
public class CreateUpdateComponentBase<TCreateInput, TExtraInput> : CreateUpdateComponentBase<TCreateInput>
    where TCreateInput : class
{
    /// <summary>
    /// 包装了额外输入数据的选项，其内部的 RawModel 就是 <typeparamref name="TExtraInput"/> 的实例。
    /// </summary>
    [Parameter]
    public virtual ExpandInputOption<TCreateInput, TExtraInput> ExtraModels { get; set; } = null!;

    /// <summary>
    /// 由 ExtraFeedbackComponent 承载时只传入 ExtraModels：以其中的实体与编辑状态补齐必需的 Options。
    /// </summary>
    protected override void OnParametersSet()
    {
        Options ??= ExtraModels is null ? null : new() { MasterData = ExtraModels.MasterData, IsEdit = ExtraModels.IsEdit };
        base.OnParametersSet();
    }
}
