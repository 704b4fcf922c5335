/*
 * Renders the type TComponent through DynamicComponent and passes the inherited Options value
 * under the parameter name ExtraModels. TComponent must therefore accept an ExtraModels parameter.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Common;


/// <summary>
/// <see cref="TemplateComponentBase{TData}"/>带有<see cref="TComponent"/>组件作为额外数据项目
/// </summary>
public class ExtraFeedbackComponent<TData, TComponent> : RawFeedbackComponent<TData> where TComponent : AbpComponentBase
{
    private Dictionary<string, object> parameters = new Dictionary<string, object>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DynamicComponent>(0);
        builder.AddComponentParameter(1, "Type", typeof(TComponent));
        builder.AddComponentParameter(2, "Parameters", parameters);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // The dictionary is filled before base initialisation and reused on every render; Add
        // throws if the key is already present.
        this.parameters.Add("ExtraModels", this.Options);
        await base.OnInitializedAsync();
    }
}
