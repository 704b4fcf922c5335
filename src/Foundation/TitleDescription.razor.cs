/*
 * Writes the page title and head meta tags from its parameters. A PageTitle is emitted only when
 * Title holds non-whitespace text. Inside HeadContent, Description and the Baidu and 360
 * verification codes each become a meta tag only when non-blank. A browsermode meta is always
 * written, and a robots noindex meta only when NoIndex is true.
 */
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
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// A null, empty or whitespace-only Title emits no PageTitle at all, rather than an empty
		// title.
		if (!string.IsNullOrWhiteSpace(Title))
		{
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder titleBuilder)
			{
				titleBuilder.AddContent(2, Title);
			});
			builder.CloseComponent();
		}
		// HeadContent is opened on every render, even when all the optional values are blank, so
		// the browsermode tag is always present.
		builder.OpenComponent<HeadContent>(3);
		builder.AddAttribute(4, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder headBuilder)
		{
			if (!string.IsNullOrWhiteSpace(Description))
			{
				headBuilder.OpenElement(5, "meta");
				headBuilder.AddAttribute(6, "name", "description");
				headBuilder.AddAttribute(7, "content", Description);
				headBuilder.CloseElement();
			}
			if (!string.IsNullOrWhiteSpace(BaiduVerification))
			{
				headBuilder.OpenElement(8, "meta");
				headBuilder.AddAttribute(9, "name", "baidu-site-verification");
				headBuilder.AddAttribute(10, "content", BaiduVerification);
				headBuilder.CloseElement();
			}
			if (!string.IsNullOrWhiteSpace(SoVerification))
			{
				headBuilder.OpenElement(11, "meta");
				headBuilder.AddAttribute(12, "name", "360-site-verification");
				headBuilder.AddAttribute(13, "content", SoVerification);
				headBuilder.CloseElement();
			}
			// This tag is unconditional, so it appears even when every parameter is null.
			headBuilder.AddMarkupContent(14, "<meta name=\"browsermode\" content=\"application\">");
			bool? noIndex = NoIndex;
			// Only an explicit true adds noindex. Null and false both leave the page indexable.
			if (noIndex.HasValue && noIndex.GetValueOrDefault())
			{
				headBuilder.AddMarkupContent(15, "<meta name=\"robots\" content=\"noindex\">");
			}
		});
		builder.CloseComponent();
	}
}
