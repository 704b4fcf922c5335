using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 抽屉版的 <see cref="OneFeedbackComponent{TData, TComponent}"/>：渲染 <typeparamref name="TComponent"/> 表单，
/// 底部按钮文字取自 <see cref="IFeedbackDrawerOption"/>；确定时调用表单的 <see cref="IFeedbackDrawerForm.SubmitAsync"/>，返回 true 才关闭抽屉并回传 Options。
/// </summary>
public class OneFeedbackDrawerComponent<TData, TComponent> : FeedbackComponent<TData, TData>
    where TData : IFeedbackDrawerOption
    where TComponent : AbpComponentBase
{
    private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    private DynamicComponent form;

    private bool submitting;

    private DrawerRef<TData> DrawerRef => (DrawerRef<TData>)FeedbackRef;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DynamicComponent>(0);
        builder.AddComponentParameter(1, "Type", typeof(TComponent));
        builder.AddComponentParameter(2, "Parameters", (IDictionary<string, object>)parameters);
        builder.AddComponentReferenceCapture(3, component => form = (DynamicComponent)component);
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "style", "display: flex; justify-content: flex-end; gap: 8px; padding-top: 16px;");
        builder.OpenComponent<Button>(6);
        builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DrawerRef.CloseAsync()));
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(b => b.AddContent(9, Options.CancelText)));
        builder.CloseComponent();
        builder.OpenComponent<Button>(10);
        builder.AddComponentParameter(11, "Type", ButtonType.Primary);
        builder.AddComponentParameter(12, "Loading", submitting);
        builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitAsync));
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(b => b.AddContent(15, Options.OkText)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        parameters.Add("Options", Options);
        await base.OnInitializedAsync();
    }

    private async Task SubmitAsync()
    {
        submitting = true;
        try
        {
            if (await ((IFeedbackDrawerForm)form.Instance).SubmitAsync())
            {
                await DrawerRef.CloseAsync(Options);
            }
        }
        finally
        {
            submitting = false;
        }
    }
}
