/*
 * Holds the selected rows in two collections kept in step: a set of keys and a dictionary from key
 * to item. Every method that changes the selection updates both, and raises Changed only when
 * membership actually changed, so repeated or empty operations trigger no re-render. Selection is
 * by key, so an item counts as selected no matter which instance of it is passed in, and rows on
 * other pages stay selected until they are removed, reconciled or cleared with Reset.
 */
namespace Oblalix.Web.Foundation;

/// <summary>
/// 跨页累积的行选择存储，独立于 AntDesign Table 自身的 @bind 机制实现，
/// 用于抵消分页切换 / 数据重载时 antTable 内部对 SelectedRows 的归零。
/// </summary>
/// <typeparam name="TItem">表格中的单行实体 DTO 类型</typeparam>
/// <typeparam name="TKey">实体的主键类型</typeparam>
public class RowSelectionStore<TItem, TKey>
    where TItem : class, IEntityDto<TKey>
{
    /// <summary>
    /// 选中集合（跨页累计）发生变化时触发，由订阅方（如 PagedComponentBase）决定是否 StateHasChanged。
    /// </summary>
    public event Action? Changed;

    /// <summary>
    /// 当前已选中条目数（跨页累计）。
    /// </summary>
    public int Count => _selectedIds.Count;

    /// <summary>
    /// 是否存在任意已选中条目。
    /// </summary>
    public bool Any => _selectedIds.Count > 0;

    /// <summary>
    /// 已选中主键（跨页累计）集合视图。
    /// </summary>
    public IEnumerable<TKey> SelectedIds => _selectedIds;

    /// <summary>
    /// 已选中的实体数据（跨页累计）只读视图。
    /// </summary>
    public IReadOnlyCollection<TItem> Items => _selectedItems.Values;

    /// <summary>
    /// 判断指定主键是否已被选中。
    /// </summary>
    public bool Contains(TKey id) => id != null && _selectedIds.Contains(id);

    /// <summary>
    /// 判断指定实体是否已被选中（基于主键判定）。
    /// </summary>
    public bool Contains(TItem item) => item != null && _selectedIds.Contains(item.Id);

    /// <summary>
    /// 选中一个条目（按主键去重）。
    /// </summary>
    public void Add(TItem item)
    {
        // An item whose key is already present is ignored, so the first stored instance is kept.
        if (item == null || _selectedIds.Contains(item.Id))
        {
            return;
        }

        // The set and the dictionary are updated together, so Count and Items always agree.
        _selectedIds.Add(item.Id);
        _selectedItems[item.Id] = item;
        Changed?.Invoke();
    }

    /// <summary>
    /// 取消选中指定条目（按主键判定）。
    /// </summary>
    public void Remove(TItem item)
    {
        if (item == null)
        {
            return;
        }

        // A null item is ignored; otherwise removal is by key only.
        Remove(item.Id);
    }

    /// <summary>
    /// 按主键取消选中。
    /// </summary>
    public void Remove(TKey id)
    {
        // HashSet.Remove returns false for a key that is not present, so no event fires for it.
        if (id == null || !_selectedIds.Remove(id))
        {
            return;
        }

        _selectedItems.Remove(id);
        Changed?.Invoke();
    }

    /// <summary>
    /// 批量选中。
    /// </summary>
    public void AddRange(IEnumerable<TItem> items)
    {
        var added = false;
        foreach (var item in items)
        {
            // HashSet.Add returns false for duplicates, so repeated keys in the batch are skipped;
            // the batch itself must not be null, or the foreach throws.
            if (item != null && _selectedIds.Add(item.Id))
            {
                _selectedItems[item.Id] = item;
                added = true;
            }
        }

        if (added)
        {
            // The event fires at most once for the whole batch.
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// 批量取消选中。
    /// </summary>
    public void RemoveRange(IEnumerable<TItem> items)
    {
        var removed = false;
        foreach (var item in items)
        {
            // Keys that are not present are skipped.
            if (item != null && _selectedIds.Remove(item.Id))
            {
                _selectedItems.Remove(item.Id);
                removed = true;
            }
        }

        if (removed)
        {
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// 按当前页的选中状态同步：当前页被选中的加入，未被选中的移除，其它页保持不变。
    /// </summary>
    /// <param name="pageItems">当前页可见的记录</param>
    /// <param name="isSelected">判断某条记录在当前页是否被选中</param>
    public void ReconcilePage(IEnumerable<TItem> pageItems, Func<TItem, bool> isSelected)
    {
        // A null argument leaves the selection unchanged and fires no event.
        if (pageItems == null || isSelected == null)
        {
            return;
        }

        var changed = false;
        foreach (var item in pageItems)
        {
            if (item == null)
            {
                continue;
            }

            // Only the items passed in are touched; keys from other pages are neither added nor
            // removed.
            if (isSelected(item))
            {
                if (_selectedIds.Add(item.Id))
                {
                    _selectedItems[item.Id] = item;
                    changed = true;
                }
            }
            else if (_selectedIds.Remove(item.Id))
            {
                _selectedItems.Remove(item.Id);
                changed = true;
            }
        }

        // At most one event is raised per reconcile, and none when nothing changed.
        if (changed)
        {
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// 清空所有跨页累计的选中记录（如搜索条件变更 / 显式重置时调用）。
    /// </summary>
    public void Reset()
    {
        // An already empty store fires no event.
        if (_selectedIds.Count == 0)
        {
            return;
        }

        _selectedIds.Clear();
        _selectedItems.Clear();
        Changed?.Invoke();
    }

    /// <summary>
    /// Keys are compared with the default equality comparer of TKey.
    /// </summary>
    private readonly HashSet<TKey> _selectedIds = new();

    /// <summary>
    /// Maps each selected key to the item instance that was first added for it.
    /// </summary>
    private readonly Dictionary<TKey, TItem> _selectedItems = new();
}
