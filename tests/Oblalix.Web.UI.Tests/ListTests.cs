/*
 * Checks how the two list bases turn a table QueryModel into the Sorting and Predicate strings
 * sent to IItemService, reading them back from ItemService.LastInput. ItemsPage ignores its first
 * table change, then writes "field desc" for a descending sort and one clause per column filter.
 * The older base starts from its own SortPredicates and FilterPredicates: a column sort replaces
 * the sort, and filter clauses are appended after the fixed predicate.
 */
using AntDesign.TableModels;

namespace Oblalix.Web.UI.Tests;

/// <summary>
/// The table's sort and filter as the list bases turn them into the service's Sorting and Predicate.
/// </summary>
public class ListTests
{
    /// <summary>
    /// Page 1 of size 8, with one descending sort on sortField, or no sort when sortField is null,
    /// plus the given column filters.
    /// </summary>
    private static QueryModel<Item> Query(string sortField, params ITableFilterModel[] filters)
        => new(1, 8, 0, sortField is null ? [] : [new SortModel<string>(0, 1, sortField, SortDirection.Descending)], filters);

    /// <summary>
    /// Each filter's condition joins it to the clause before it. For example, an Or on the Rank
    /// filter writes "or Rank&gt; 5" after the Name clauses. The very first filter's condition is
    /// never written.
    /// </summary>
    private static TableFilter Filter(object value, TableFilterCompareOperator compare, TableFilterCondition condition = TableFilterCondition.And)
        => new(null, value, true, compare, condition);

    [Fact]
    public async Task List_page_turns_the_table_sort_and_filter_into_Sorting_and_Filter_after_its_first_change()
    {
        var (context, service) = PageTests.Host(20);
        using var _ = context;
        var page = context.Render<ItemsPage>();
        // A selected row is added first to show that a table change clears Selection.
        page.Instance.Selection.Add(page.Instance.Page.Items[0]);
        var query = Query("Name",
            new FilterModel<string>(0, "Name", null, [Filter("a\"b\\c", TableFilterCompareOperator.Contains), Filter(null, TableFilterCompareOperator.IsNull)], TableFilterType.FieldType),
            new FilterModel<int>(1, "Rank", null, [Filter(5, TableFilterCompareOperator.GreaterThan, TableFilterCondition.Or)], TableFilterType.FieldType));

        await page.InvokeAsync(() => page.Instance.Change(query));
        // The first Change leaves both strings empty; only the second Change with the same query
        // fills them in.
        Assert.Equal(("", ""), (service.LastInput.Sorting, service.LastInput.Predicate));
        await page.InvokeAsync(() => page.Instance.Change(query));

        Assert.Equal("Name desc", service.LastInput.Sorting);
        // The quote and backslash in the value are escaped, and IsNull is written as "== null".
        Assert.Equal("Name.Contains(\"a\\\"b\\\\c\") and Name== null or Rank> 5", service.LastInput.Predicate);
        Assert.Equal(0, page.Instance.Selection.Count);

        await page.InvokeAsync(() => page.Instance.Change(Query(null,
            new FilterModel<long>(0, "Rank", null, [Filter(5L, TableFilterCompareOperator.Equals, TableFilterCondition.Or), Filter(3L, TableFilterCompareOperator.Condition)], TableFilterType.FieldType))));
        // Condition compares with "==" and Equals calls ".Equals". The leading filter's Or is
        // dropped, and the second filter's And joins the two clauses.
        Assert.Equal(("", "Rank.Equals(5) and Rank== 3"), (service.LastInput.Sorting, service.LastInput.Predicate));

        await page.InvokeAsync(() => page.Instance.Change(Query(null)));
        // A query with no sort and no filters resets both strings to empty.
        Assert.Equal(("", ""), (service.LastInput.Sorting, service.LastInput.Predicate));
    }

    [Fact]
    public async Task Older_list_page_sorts_by_its_predicates_until_a_column_is_sorted_and_joins_its_filter_predicates()
    {
        var (context, service) = PageTests.Host(3);
        using var _ = context;
        var page = context.Render<OldItemsPage>();
        // On its first load the older page already sends its own SortPredicates and
        // FilterPredicates.
        Assert.Equal(("Rank asc", "Name != null"), (service.LastInput.Sorting, service.LastInput.Predicate));

        await page.InvokeAsync(() => page.Instance.Change(Query("Name",
            new FilterModel<string>(0, "Name", null, [Filter("it", TableFilterCompareOperator.StartsWith)], TableFilterType.FieldType))));

        // The column sort replaces "Rank asc", and the column filter is appended to "Name != null"
        // with and.
        Assert.Equal(("Name desc", "Name != null and Name.StartsWith(\"it\")"), (service.LastInput.Sorting, service.LastInput.Predicate));

        await page.InvokeAsync(() => page.Instance.Change(Query(null,
            new FilterModel<int>(0, "Rank", null, [Filter(3, TableFilterCompareOperator.Condition, TableFilterCondition.Or)], TableFilterType.FieldType))));
        // With no column sort, "Rank asc" comes back. The filter's Or is not written, and "and"
        // joins it to the fixed predicate.
        Assert.Equal(("Rank asc", "Name != null and Rank== 3"), (service.LastInput.Sorting, service.LastInput.Predicate));

        await page.InvokeAsync(() => page.Instance.Change(Query(null)));
        Assert.Equal(("Rank asc", "Name != null"), (service.LastInput.Sorting, service.LastInput.Predicate));
    }
}
