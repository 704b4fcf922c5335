/*
 * Renders a table row's RowIndex in a span, taking the row from the cascaded "RowData" value.
 * Outside a row that value is null and the span stays empty.
 */
using AntDesign;
using AntDesign.TableModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common;


/// <summary>
/// 表格行号实体
/// </summary>
public class TableRowIndex : ComponentBase
{
    /// <summary>
    /// 级联的行数据实体
    /// </summary>
    [CascadingParameter(Name = "RowData")]
    public RowData? currentRowData { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        builder.AddContent(1, currentRowData?.RowIndex);
        builder.CloseElement();
    }
}
