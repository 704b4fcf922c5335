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

	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		__builder.OpenElement(0, "span");
		__builder.AddAttribute(1, "class", "table-total");
		__builder.AddAttribute(2, "id", id);
		__builder.OpenElement(3, "span");
		__builder.AddMarkupContent(4, "共 ");
		__builder.AddContent(5, Total);
		__builder.AddMarkupContent(6, " 条记录，每页显示");
		__builder.CloseElement();
		__builder.AddMarkupContent(7, "\r\n    ");
		__builder.OpenComponent<Select<int, string>>(8);
		__builder.AddComponentParameter(9, "DefaultValue", (object)PageSize);
		__builder.AddComponentParameter(10, "OnSelectedItemChanged", (EventCallback<string>)EventCallback.Factory.Create(this, (Action<string>)(delegate (string item)
		{
			PageSizeStr = item;
			OnPageSize?.Invoke(item);
		})));
		__builder.AddComponentParameter(11, "Style", (object?)"width: 80px;");
		__builder.AddAttribute(12, "SelectOptions", (RenderFragment)delegate (RenderTreeBuilder __builder2)
		{
			foreach (int item in PageSizeItems)
			{
				__builder2.OpenComponent<SelectOption<int, string>>(13);
				__builder2.AddComponentParameter(14, "Label", (object)item.ToString());
				__builder2.AddComponentParameter(15, "Value", (object)item);
				__builder2.AddComponentParameter(16, "Item", (object)item.ToString());
				__builder2.CloseComponent();
			}
		});
		__builder.CloseComponent();
		__builder.AddMarkupContent(16, "\r\n    ");
		__builder.AddMarkupContent(17, "<span>条记录</span>\r\n    ");
		__builder.OpenElement(18, "span");
		__builder.AddContent(19, PageSizeStr);
		__builder.CloseElement();
		__builder.CloseElement();
	}

	protected override void OnInitialized()
	{
		id = "P_" + Guid.NewGuid().ToString();
		base.OnInitialized();
	}
}
