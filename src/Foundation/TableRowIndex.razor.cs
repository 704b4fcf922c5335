/*
 * Renders the current table row's RowIndex in a span, reading the AntDesign row data cascaded
 * under the name "RowData".
 */
using AntDesign.TableModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

/// <summary>
/// 表格行序号显示组件，通过级联参数获取当前行的 RowIndex
/// </summary>
public class TableRowIndex : ComponentBase
{
    [CascadingParameter(Name = "RowData")]
    public RowData currentRowData { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "span");
        // With no cascaded row data, the null-conditional yields null and the span renders empty.
        builder.AddContent(1, currentRowData?.RowIndex);
        builder.CloseElement();
    }
}
