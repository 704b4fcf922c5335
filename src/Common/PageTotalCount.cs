/*
 * Renders the pagination summary: the total record count, a 80px page-size dropdown built from
 * PageSizeItems, and the currently picked size label. Picking an option stores its label in
 * PageSizeStr and passes it to OnPageSize. The trailing label is read from PageSizeStr, so it
 * shows only what the parent passed until a selection is made. The outer span carries an id
 * generated once in OnInitialized.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common;

/// <summary>
/// 分页总条数等提示
/// </summary>
public class PageTotalCount : ComponentBase
{
    [Parameter]
    public long Total { get; set; }
    [Parameter]
    public int PageSize { get; set; }
    [Parameter]
    public string PageSizeStr { get; set; }

    /// <summary>
    /// 每页显示多少数
    /// </summary>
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
        builder.AddMarkupContent(7, "\n    ");

        builder.OpenComponent<Select<int, string>>(8);
        builder.AddComponentParameter(9, "DefaultValue", PageSize);
        // The picked label is stored in PageSizeStr for display below and handed to OnPageSize,
        // so the parent is told of the change.
        builder.AddComponentParameter(10, "OnSelectedItemChanged", EventCallback.Factory.Create(this, (string item) => { PageSizeStr = item; OnPageSize?.Invoke(item); }));
        builder.AddComponentParameter(11, "Style", "width: 80px;");
        builder.AddAttribute(12, "SelectOptions", (RenderFragment)((optionsBuilder) =>
        {
            // PageSizeItems must be non-null here. Each entry becomes one option whose Value is
            // the number and whose Label and Item are its text; for example, 20 gives Value 20 and
            // Label "20".
            foreach (var item in PageSizeItems)
            {
                optionsBuilder.OpenComponent<SelectOption<int, string>>(13);
                optionsBuilder.AddComponentParameter(14, "Label", item.ToString());
                optionsBuilder.AddComponentParameter(15, "Value", item);
                optionsBuilder.AddComponentParameter(16, "Item", item.ToString());
                optionsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(16, "\n    ");
        builder.AddMarkupContent(17, "<span>条记录</span>\n    ");
        builder.OpenElement(18, "span");
        builder.AddContent(19, PageSizeStr);
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        // A GUID keeps the id distinct between instances on the same page; it is created once, so
        // it stays stable across re-renders.
        id = "P_" + Guid.NewGuid().ToString();
        base.OnInitialized();
    }

}
