/*
 * Provides a checkbox selection column for an AntDesign table that keeps checked rows in a shared
 * RowSelectionStore keyed by entity Id, so the choice survives paging. The header checkbox is
 * computed only from the Items currently passed in, minus rows that RowDisabled marks. Toggling it
 * adds or removes only those items and leaves other pages' selections in the store. Each body cell
 * reads its item from the table's RowData and toggles that one item. BuildRenderTree emits a
 * placeholder cell, measure cell, col element, header cell or body cell depending on which role
 * the column instance is rendering in. Store must be supplied by the parent, since it defaults to
 * null!.
 */
namespace Oblalix.Web.Foundation;

using AntDesign;
using Microsoft.AspNetCore.Components;
using Volo.Abp.Application.Dtos;

/// <summary>
/// 支持跨页持久化勾选的选择列，带全选功能。
/// 全选逻辑正确处理跨页场景：仅基于实际在 DOM 中渲染的行判断，不受其他页残留选中项干扰。
/// </summary>
public class PersistentSelectionColumn<TItem, TKey> : ColumnBase where TItem : class, IEntityDto<TKey>
{
    [Parameter]
    public RowSelectionStore<TItem, TKey> Store { get; set; } = null!;

    [Parameter]
    public IEnumerable<TItem>? Items { get; set; }

    [Parameter]
    public Func<TItem, bool>? RowDisabled { get; set; }

    /// <summary>
    /// Null when this instance is not rendering a data row, such as for the header, or when RowData
    /// does not hold this item type.
    /// </summary>
    private TItem? CurrentItem => base.RowData is AntDesign.TableModels.RowData<TItem> rowData ? rowData.Data : null;

    /// <summary>
    /// Null Items gives an empty sequence, which disables the header checkbox and makes it
    /// unchecked.
    /// </summary>
    private IEnumerable<TItem> SelectableItems => Items?.Where(x => !IsRowDisabled(x)) ?? [];

    /// <summary>
    /// With no RowDisabled predicate, every non-null row is selectable.
    /// </summary>
    private bool IsRowDisabled(TItem? item) => item is not null && RowDisabled is not null && RowDisabled(item);

    // 仅基于实际在 DOM 中渲染的行判断表头全选状态，不受其他页残留选中项干扰
    private bool IsHeaderAllSelected
    {
        get
        {
            var list = SelectableItems.ToList();
            // The Count check matters because All on an empty list is true, which would show a
            // checked header for an empty page. With 3 selectable rows and 2 in the store this is
            // false; with all 3 in the store it is true.
            return list.Count > 0 && list.All(x => Store.Contains(x.Id));
        }
    }

    /// <summary>
    /// True only when some but not all selectable rows are stored. For example, 1 of 3 gives
    /// indeterminate, 3 of 3 gives checked and not indeterminate, and 0 gives neither.
    /// </summary>
    private bool IsHeaderIndeterminate =>
        SelectableItems.ToList().Any(x => Store.Contains(x.Id)) && !IsHeaderAllSelected;

    private bool IsHeaderDisabled => !SelectableItems.Any();

    private bool IsItemSelected => CurrentItem is not null && Store.Contains(CurrentItem.Id);

    private void OnHeaderCheckedChange(bool selected)
    {
        if (Items is null) return;
        // Only enabled rows in the current Items are affected. Disabled rows keep whatever state
        // the store already holds for them.
        if (selected)
            Store.AddRange(SelectableItems);
        else
            Store.RemoveRange(SelectableItems);
    }

    private void OnItemCheckedChange(bool selected)
    {
        var item = CurrentItem;
        // Without a bound row item there is nothing to add or remove.
        if (item is null) return;
        if (selected)
            Store.Add(item);
        else
            Store.Remove(item);
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        // Nothing is emitted while IsInitialize is set or while the column is hidden.
        if (IsInitialize || Hidden) return;

        if (IsPlaceholder)
        {
            builder.AddMarkupContent(0, "<td style=\"padding: 0px; border: 0px; height: 0px;\"></td>");
        }
        else if (IsMeasure)
        {
            builder.AddMarkupContent(1, "<td style=\"padding: 0px; border: 0px; height: 0px;\"><div style=\"height: 0px; overflow: hidden;\">&nbsp;</div></td>");
        }
        else if (IsColGroup)
        {
            if (Width is not null)
            {
                builder.OpenElement(2, "col");
                builder.AddAttribute(3, "class", "ant-table-selection-col");
                builder.AddAttribute(4, "style", $"width: {Width}; min-width: {Width};");
                builder.CloseElement();
            }
            else
                builder.AddMarkupContent(5, "<col class=\"ant-table-selection-col\">");
        }
        else if (IsHeader)
        {
            // A zero header span means no th is emitted for this column, so the header checkbox is
            // not rendered.
            if (HeaderColSpan == 0) return;
            builder.OpenElement(6, "th");
            builder.AddAttribute(7, "class", $"{ClassMapper.Class} ant-table-selection-column");
            builder.AddAttribute(8, "style", $"{FixedStyle} {HeaderStyle}");
            builder.AddAttribute(9, "colspan", HeaderColSpan);
            builder.OpenComponent<Checkbox>(10);
            builder.AddComponentParameter(11, "Checked", IsHeaderAllSelected);
            builder.AddComponentParameter(12, "Indeterminate", IsHeaderIndeterminate);
            builder.AddComponentParameter(13, "Disabled", IsHeaderDisabled);
            builder.AddComponentParameter(14, "CheckedChange", EventCallback.Factory.Create<bool>(this, OnHeaderCheckedChange));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            // A zero row or column span means no td is emitted for this row's cell.
            if (RowSpan == 0 || ColSpan == 0) return;
            builder.OpenElement(15, "td");
            builder.AddAttribute(16, "class", $"{ClassMapper.Class} ant-table-selection-column");
            builder.AddAttribute(17, "style", $"{FixedStyle} {Style}");
            builder.AddAttribute(18, "rowspan", RowSpan);
            builder.AddAttribute(19, "colspan", ColSpan);
            builder.OpenComponent<Checkbox>(20);
            builder.AddComponentParameter(21, "Checked", IsItemSelected);
            // The checkbox is disabled when there is no row item, or when the RowDisabled
            // predicate rejects the item, so it cannot be toggled there.
            builder.AddComponentParameter(22, "Disabled", CurrentItem is null || IsRowDisabled(CurrentItem));
            builder.AddComponentParameter(23, "CheckedChange", EventCallback.Factory.Create<bool>(this, OnItemCheckedChange));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
