using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;
public class TitleDescription: ComponentBase
{
	[Parameter]
	public string Title { get; set; }
	[Parameter]
	public string Description { get; set; }
	[Parameter]
	public string BaiduVerification { get; set; }
	[Parameter]
	public string SoVerification { get; set; }
	[Parameter]
	public bool? NoIndex { get; set; }
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		if (!string.IsNullOrWhiteSpace(Title))
		{
			__builder.OpenComponent<PageTitle>(0);
			__builder.AddAttribute(1, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder2)
			{
				__builder2.AddContent(2, Title);
			});
			__builder.CloseComponent();
		}
		__builder.OpenComponent<HeadContent>(3);
		__builder.AddAttribute(4, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder __builder2)
		{
			if (!string.IsNullOrWhiteSpace(Description))
			{
				__builder2.OpenElement(5, "meta");
				__builder2.AddAttribute(6, "name", "description");
				__builder2.AddAttribute(7, "content", Description);
				__builder2.CloseElement();
			}
			if (!string.IsNullOrWhiteSpace(BaiduVerification))
			{
				__builder2.OpenElement(8, "meta");
				__builder2.AddAttribute(9, "name", "baidu-site-verification");
				__builder2.AddAttribute(10, "content", BaiduVerification);
				__builder2.CloseElement();
			}
			if (!string.IsNullOrWhiteSpace(SoVerification))
			{
				__builder2.OpenElement(11, "meta");
				__builder2.AddAttribute(12, "name", "360-site-verification");
				__builder2.AddAttribute(13, "content", SoVerification);
				__builder2.CloseElement();
			}
			__builder2.AddMarkupContent(14, "<meta name=\"browsermode\" content=\"application\">");
			bool? noIndex = NoIndex;
			if (noIndex.HasValue && noIndex.GetValueOrDefault())
			{
				__builder2.AddMarkupContent(15, "<meta name=\"robots\" content=\"noindex\">");
			}
		});
		__builder.CloseComponent();
	}
}
