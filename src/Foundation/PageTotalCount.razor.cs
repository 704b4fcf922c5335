/*
 * Renders a pagination footer: the total record count, a Select of page sizes, and a span that
 * echoes the chosen size. The Select offers one option per PageSizeItems entry and starts on
 * PageSize. Picking an option stores the string in PageSizeStr, which the span shows on the next
 * render, and passes it to OnPageSize. The element id is fixed once at initialization, so it stays
 * the same across rerenders.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;

namespace Oblalix.Web.Foundation;
public class PageTotalCount: ComponentBase
{
	[Parameter]
	public long Total { get; set; }
	[Parameter]
	public int PageSize { get; set; }
	[Parameter]
	public string PageSizeStr { get; set; }
	[Parameter]
	public int[] PageSizeItems { get; set; }
	[Parameter]
	public List<int> PageSizeItems2 { get; set; }
	[Parameter]
	public Action<string> OnPageSize { get; set; }

	private string id;

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "span");
		builder.AddAttribute(1, "class", "table-total");
		builder.AddAttribute(2, "id", id);
		builder.OpenElement(3, "span");
		builder.AddMarkupContent(4, "共 ");
		builder.AddContent(5, Total);
		builder.AddMarkupContent(6, " 条记录，每页显示");
		builder.CloseElement();
		builder.AddMarkupContent(7, "\r\n    ");
		builder.OpenComponent<Select<int, string>>(8);
		builder.AddComponentParameter(9, "DefaultValue", PageSize);
		// The EventCallback is bound to this component, so Blazor rerenders it after the handler
		// runs. That rerender is what makes the span below show the new PageSizeStr.
		builder.AddComponentParameter(10, "OnSelectedItemChanged", EventCallback.Factory.Create(this, delegate (string item)
		{
			PageSizeStr = item;
			OnPageSize?.Invoke(item);
		}));
		builder.AddComponentParameter(11, "Style", "width: 80px;");
		builder.AddAttribute(12, "SelectOptions", (RenderFragment)delegate (RenderTreeBuilder optionsBuilder)
		{
			// PageSizeItems must be set. A null array makes this foreach throw while the options
			// render.
			foreach (int item in PageSizeItems)
			{
				optionsBuilder.OpenComponent<SelectOption<int, string>>(13);
				// Label and Item carry the size as text, for example "20", while Value keeps the
				// int 20.
				optionsBuilder.AddComponentParameter(14, "Label", item.ToString());
				optionsBuilder.AddComponentParameter(15, "Value", item);
				optionsBuilder.AddComponentParameter(16, "Item", item.ToString());
				optionsBuilder.CloseComponent();
			}
		});
		builder.CloseComponent();
		builder.AddMarkupContent(16, "\r\n    ");
		builder.AddMarkupContent(17, "<span>条记录</span>\r\n    ");
		builder.OpenElement(18, "span");
		builder.AddContent(19, PageSizeStr);
		builder.CloseElement();
		builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		// Produces "P_" followed by a 36-character GUID string, giving each instance its own DOM
		// id.
		id = "P_" + Guid.NewGuid().ToString();
		base.OnInitialized();
	}
}
