/*
 * Renders whatever component type TComponent is through a DynamicComponent, handing it the base
 * class's Options under the parameter name "ExtraModels".
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;
public class ExtraFeedbackComponent<TData, TComponent>: RawFeedbackComponent<TData> where TComponent: AbpComponentBase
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
		// The entry is added before base initialization runs. OnInitializedAsync runs once per
		// component instance, so Add never meets a duplicate key here.
		parameters.Add("ExtraModels", base.Options);
		await base.OnInitializedAsync();
	}
}
