/*
 * Base components for create and update forms. The one-type-parameter class requires a non-null
 * Options parameter and exposes CreateEntityAsync and UpdateEntityAsync, each of which awaits
 * ValidateAsync before raising its callback. The two-type-parameter class accepts ExtraModels
 * instead and builds Options from it before the base check runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;

namespace Oblalix.Web.Common;

public class CreateUpdateComponentBase<TCreateInput, TExtraInput> : CreateUpdateComponentBase<TCreateInput> where TCreateInput : class
{
    /// <summary>
    /// 实体和扩展属性
    /// </summary>
    [Parameter]
    public virtual ExpandInputOption<TCreateInput, TExtraInput> ExtraModels { get; set; }

    /// <summary>
    /// ExtraFeedbackComponent hands over only ExtraModels, so the required Options is filled from
    /// its entity and edit state.
    /// </summary>
    protected override void OnParametersSet()
    {
        // ??= keeps an Options passed in directly. If both Options and ExtraModels are null,
        // Options stays null and the base call throws.
        Options ??= ExtraModels is null ? null : new() { MasterData = ExtraModels.MasterData, IsEdit = ExtraModels.IsEdit };
        // Must come after the assignment, because the base override throws when Options is null.
        base.OnParametersSet();
    }
}


public class CreateUpdateComponentBase<TCreateInput> : AppComponentBasic
    where TCreateInput : class
{

    /// <summary>
    /// 编辑实体和扩展属性
    /// </summary>
    [Parameter]
    public virtual ExpandInputOption<TCreateInput> Options { get; set; }

    /// <summary>
    /// 当点击创建时执行此委托
    /// </summary>
    [Parameter]
    public virtual EventCallback<TCreateInput> OnCreateEntity { get; set; }

    /// <summary>
    /// 当点击更新时执行此委托
    /// </summary>
    [Parameter]
    public virtual EventCallback<TCreateInput> OnUpdateEntity { get; set; }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        if (Options == null)
        {
            throw new System.InvalidOperationException($"{GetType().Name} 需要传入非空的 {nameof(Options)} 参数。");
        }
    }
    
    /// <summary>
    /// Default no-op. An override that throws stops the create or update callback, because both
    /// callers await this first.
    /// </summary>
    protected virtual Task ValidateAsync(TCreateInput dto, bool isEdit)
    {
        return Task.CompletedTask;
    }

    protected virtual async Task CreateEntityAsync(TCreateInput dto)
    {
        await ValidateAsync(dto, isEdit: false);
        await OnCreateEntity.InvokeAsync(dto);
    }

    protected virtual async Task UpdateEntityAsync(TCreateInput dto)
    {
        await ValidateAsync(dto, isEdit: true);
        await OnUpdateEntity.InvokeAsync(dto);
    }
    
    /// <summary>
    /// Blur hook for derived forms, a no-op by default.
    /// </summary>
    protected virtual Task OnInputBlur(FocusEventArgs e)
    {
        return Task.CompletedTask;
    }

}
