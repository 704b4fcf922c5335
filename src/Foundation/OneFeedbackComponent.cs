/*
 * Renders the type TComponent through DynamicComponent and passes the inherited Options value to
 * it under the parameter name Options, so TComponent must accept a parameter with that name.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;


/// <summary>
/// <see cref="TemplateComponentBase{TData}"/>只有<see cref="TComponent"/>组件
/// </summary>
public class OneFeedbackComponent<TData, TComponent> : RawFeedbackComponent<TData> where TComponent : AbpComponentBase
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
        // Filled once before base initialisation and handed to every render; Add throws if the key
        // is already present.
        this.parameters.Add("Options", this.Options);
        await base.OnInitializedAsync();
    }
}
