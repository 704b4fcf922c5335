/*
 * Blazor component whose parent supplies a hidden flag and a click callback as parameters.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation.Components;

public partial class ColumnToggleButton : ComponentBase
{
	[Parameter]
	public bool Hidden { get; set; }
	/// <summary>
	/// When the parent leaves this unset, the default callback does nothing when invoked.
	/// </summary>
	[Parameter]
	public EventCallback OnClick { get; set; }
}
