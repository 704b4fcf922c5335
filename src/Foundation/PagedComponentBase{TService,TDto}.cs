/*
 * Base for paged Ant Design list pages. It reads page size and index from the query string, turns
 * table sort and filter events into expression strings, and asks the derived class for one page
 * through FillPageDataAsync. Initialization applies table style settings. Setting parameters in
 * interactive mode, searching, paging, sorting, filtering, resetting and RefreshAsync all reload
 * through the inherited LoadDataIfNeededAsync, with LoadDataAsync as the loader. LoadDataAsync
 * fills in a default page size and index, clears the selection and pulls an out-of-range page
 * index back before rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AntDesign;
using AntDesign.TableModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;

namespace Oblalix.Web.Foundation;

/// <summary>
/// TService is the application service handed to the inherited base, and TDto is the row type of
/// each page in Result.
/// </summary>
public abstract class PagedComponentBase<TService, TDto> : AppComponentBase<TService> where TService : IApplicationService where TDto : class
{
    #region Parameters
    /// <summary>
    /// 每页记录数
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery(Name = "size")]
    public int PageSize { get; set; }

    /// <summary>
    /// 当前页码索引
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery(Name = "index")]
    public int PageIndex { get; set; }

    /// <summary>
    /// 查询条件
    /// </summary>
    protected string Filter { get; set; }

    [Parameter]
    public string Keyword { get; set; }

    /// <summary>
    /// 排序字段
    /// </summary>
    protected string Sorting { get; set; }

    /// <summary>
    /// 对话框形式
    /// </summary>
    protected bool IsModalDialog { get; set; }
    #endregion
    #region Data
    /// <summary>
    /// 查询结果
    /// </summary>
    protected PagedResultDto<TDto> Result { get; set; }

    /// <summary>
    /// Checkbox 选中列
    /// </summary>
    protected IEnumerable<TDto> SelectedRows { get; set; }

    /// <summary>
    /// //当前是否已选择行 用于判定Delete按钮是否禁用
    /// </summary>
    protected bool IsRowSelected => SelectedRows != null && SelectedRows.Any() && Result.Items.Any();

    /// <summary>
    /// Delete 按钮禁用条件
    /// </summary>
    protected bool IsDeleteButtonDisabled => IsRowSelected == false;

    /// <summary>
    /// 首次渲染显示无记录信息
    /// </summary>
    protected bool IsZeroItem => Result == null ||  Result.Items.Any() != true;

    /// <summary>
    /// Starts as Default and is replaced in OnInitializedAsync from the "App.TableStyle.TableSize"
    /// setting.
    /// </summary>
    protected TableSize TableSize { get; set; } = TableSize.Default;

    /// <summary>
    /// 启用虚拟滚动
    /// </summary>
    protected bool EnableVirtualization { get; set; }

    /// <summary>
    /// Stays true unless the "App.TableStyle.Bordered" setting holds a non-blank value.
    /// </summary>
    protected bool BorderVisibility { get; set; } = true;
    #endregion

    /// <summary>
    /// Replaced by the "App.TableStyle.PaginationPosition" setting when that setting is not blank.
    /// </summary>
    protected string PaginationPosition { get; set; } = "bottomRight";
    protected bool IsHiddenColumn { get; set; } = true;
    #region Other
    /// <summary>
    /// Page-size choices exposed to the markup; picking a new size in PaginationChangedAsync sends
    /// the page back to the first page.
    /// </summary>
    protected int[] PageSizeItems { get; set; } = { 10, 20, 50, 100, 200 };

    protected bool ShowAdvancedFilters { get; set; } = false;

    /// <summary>
    /// Items per row at each breakpoint, with a 16-pixel gutter, growing from 1 on the smallest
    /// screens to 7 on the widest.
    /// </summary>
    protected ListGridType DefaultResponsiveGrid = new ListGridType
    {
        Gutter = 16,
        Xs = 1,
        Sm = 2,
        Md = 4,
        Lg = 5,
        Xl = 6,
        Xxl = 7,
    };

    /// <summary>
    /// Filled in OnInitializedAsync with two labels mapped to true and false; Dictionary.Add throws
    /// on a duplicate key, so that fill must happen only once per instance.
    /// </summary>
    protected Dictionary<string, bool> IsEnabledData { get; set; } = new();

    /// <summary>
    /// Same gutter as DefaultResponsiveGrid but with fewer items per row from Lg upward (4, 5, 5
    /// instead of 5, 6, 7), so each item gets more width.
    /// </summary>
    protected ListGridType LargeResponsiveGrid = new ListGridType
    {
        Gutter = 16,
        Xs = 1,
        Sm = 2,
        Md = 4,
        Lg = 4,
        Xl = 5,
        Xxl = 5,
    };
    /// <summary>
    /// Formats the localized template with Result.TotalCount, so it must only be read after a page
    /// has loaded and Result is not null.
    /// </summary>
    protected string TotalText => string.Format(L["Paged:TotalText"], Result.TotalCount);

    /// <summary>
    /// 随机获得一种预设颜色
    /// </summary>
    /// <returns></returns>
    public string RandomPresetColor()
    {
        // Draws an index in [0, count) and maps it back through Enum.GetName, which gives a member
        // name only when the enum's underlying values run contiguously from zero.
        int number = new Random().Next(0, Enum.GetValues(typeof(PresetColor)).Length);
        return Enum.GetName(typeof(PresetColor), number);
    }

    /// <summary>
    /// Lets markup and derived code get the row type without writing typeof(TDto).
    /// </summary>
    protected Type ItemType { get; set; } = typeof(TDto);

    protected bool? IsEnabled { get; set; }

    #endregion


    protected override async Task OnInitializedAsync()
    {
        // The loading flag is raised only when running in a browser (WebAssembly); otherwise it
        // keeps its inherited value.
        if (OperatingSystem.IsBrowser())
        {
            IsLoading = true;
        }
        PageTitle = $"{SubTitle}-{LayoutState.AppTitle}";
        // These labels map display text to the boolean used for the enabled-state choice.
        IsEnabledData.Add("启用", true);
        IsEnabledData.Add("禁用", false);
        await base.OnInitializedAsync();

        // Only the exact strings "Small" and "Middle" are matched; null, any other text or a
        // different letter case falls to Default.
        var tableSize = await SettingProvider.GetOrNullAsync("App.TableStyle.TableSize");

        switch (tableSize)
        {
            case "Small": TableSize = TableSize.Small;
                break;
            case "Middle": TableSize = TableSize.Middle;
                break;
            default:
                TableSize = TableSize.Default;
                break;
        }
        var tablePaginationPosition = await SettingProvider.GetOrNullAsync("App.TableStyle.PaginationPosition");
        if (string.IsNullOrWhiteSpace(tablePaginationPosition) is false)
        {
            PaginationPosition = tablePaginationPosition;
        }

        var bordered = await SettingProvider.GetOrNullAsync("App.TableStyle.Bordered");
        if (string.IsNullOrWhiteSpace(bordered) is false)
        {
            // Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException
            // for any other text.
            BorderVisibility = Convert.ToBoolean(bordered);
        }
        await Task.CompletedTask;
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        //保证SSR模式下，翻页按钮有效
        if (IsInteractive is false)
        {
            // In non-interactive rendering nothing is loaded here, so Result stays null and
            // IsZeroItem reports no records.
            return;
        }

        // Passing LoadDataAsync as the loader keeps every reload on the same path as search,
        // paging and reset.
        await LoadDataIfNeededAsync(
            () => LoadDataAsync(showLoading: true),   // 重新加载数据
            reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
            showLoading: true);                       // 显示加载Loading
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        await base.OnAfterRenderAsync(firstRender);
    }

    protected Task RefreshAsync()
    {
        // Gives derived pages and markup a way to reload the current page with the current sorting
        // and filter.
        return LoadDataIfNeededAsync(
            () => LoadDataAsync(showLoading: true),   // 重新加载数据
            reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
            showLoading: true);                       // 显示加载Loading
    }

    /// <summary>
    /// Must return a non-null result for the current PageIndex, PageSize, Sorting and Filter;
    /// LoadDataAsync reads TotalCount from it without a null check.
    /// </summary>
    protected abstract Task<PagedResultDto<TDto>> FillPageDataAsync();

    protected async Task LoadDataAsync(bool showLoading = true)
    {
        // A size or index of 0 means none came from the query string; the defaults are 8 rows and
        // page 1.
        if (PageSize == 0)
        {
            PageSize = 8;
        }
        if (PageIndex == 0)
        {
            PageIndex = 1;
        }
        // Clearing the selection before each load makes IsRowSelected false, so the Delete button
        // is disabled until rows on the new page are ticked.
        SelectedRows = new List<TDto>();
        if (showLoading)
        {
            IsLoading = true;
        }

        Result = await FillPageDataAsync();
        // A non-empty result whose rows all lie before the requested page means the index is past
        // the end; an empty result (TotalCount 0) leaves the index alone.
        if (Result.TotalCount != 0 && Result.TotalCount <= (this.PageSize * (this.PageIndex - 1)))
        {
            // For example, TotalCount 45, PageSize 20 and PageIndex 4 fail the check because 45 <=
            // 60, so the index becomes (44 / 20) + 1 = 3 and the page is fetched again; the cast
            // is needed because TotalCount is a long.
            this.PageIndex = (int)((Result.TotalCount - 1) / this.PageSize) + 1;
            await LoadDataAsync(showLoading);
        }
        else
        {
            // The loading flag is cleared only on this branch; when the index is pulled back, the
            // recursive call clears it instead.
            if (showLoading)
            {
                IsLoading = false;
            }
            // InvokeAsync runs StateHasChanged on the renderer's dispatcher, as Blazor requires
            // when code may be running off that context.
            await InvokeAsync(StateHasChanged);
        }
    }

    protected async Task SearchDataAsync()
    {
        // A new search always starts from the first page, whatever page was showing before.
        PageIndex = 1;
        if (IsModalDialog is false)
        {
            //重置路由参数
            NavManager.NavigateTo(NavManager.GetUriWithQueryParameters(new Dictionary<string, object>
            {
                ["size"] = PageSize,
                ["index"] = PageIndex
            }), forceLoad: false, replace: false);
            // The URL is updated before reloading so that the size and index query parameters
            // match the page being shown; dialogs skip this so the host page's address is left
            // alone.
            await LoadDataIfNeededAsync(
                () => LoadDataAsync(showLoading: true),   // 重新加载数据
                reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
                showLoading: true);                       // 显示加载Loading
        }
        else
        {
            await LoadDataIfNeededAsync(
                () => LoadDataAsync(showLoading: true),   // 重新加载数据
                reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
                showLoading: true);                       // 显示加载Loading
        }
    }

    protected virtual async Task HandleKeyDown(KeyboardEventArgs e)
    {
        // Derived pages can override this to react to other keys; the base class only maps Enter
        // to a new search.
        if (e.Key == "Enter")
        {
            await SearchDataAsync();
        }
    }

    protected async Task PaginationChangedAsync(PaginationEventArgs e)
    {

        // When both the size and the page match the current values, nothing is reloaded and no
        // history entry is pushed.
        if (e.PageSize.Equals(PageSize))
        {
            if (e.Page.Equals(PageIndex))
            {
                return;
            }
        }
        if (e.PageSize.Equals(PageSize))
        {
            if (e.Page.Equals(PageIndex) is false)
            {
                PageIndex = e.Page;
            }
        }
        else
        {
            // A size change always resets to page 1, ignoring e.Page; for example, size 10 on page
            // 3 switched to 50 lands on page 1.
            PageSize = e.PageSize;
            PageIndex = 1;
        }
        if (IsModalDialog is false)
        {
            //重置路由参数
            NavManager.NavigateTo(NavManager.GetUriWithQueryParameters(new Dictionary<string, object>
            {
                ["size"] = PageSize,
                ["index"] = PageIndex
            }), forceLoad: false, replace: false);
            await LoadDataIfNeededAsync(
              () => LoadDataAsync(showLoading: true),   // 重新加载数据
              reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
              showLoading: true);                       // 显示加载Loading
        }
        else
        {
            await LoadDataIfNeededAsync(
              () => LoadDataAsync(showLoading: true),   // 重新加载数据
              reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
              showLoading: true);                       // 显示加载Loading
        }
    }

    //排序、过滤
    protected async Task OnChange(QueryModel<TDto> queryModel)
    {
        // The previous strings are kept so that a change that clears the last sort or filter can
        // still trigger a reload below.
        var oldSorting = Sorting;
        var oldFilter = Filter;
        var sortPredicates = new List<string>();
        foreach (var sortModel in queryModel.SortModel)
        {
            if (sortModel.SortDirection != SortDirection.None)
            {
                // Each active column gives one term such as "Name desc"; two columns join as "Name
                // desc, CreationTime asc".
                sortPredicates.Add($"{sortModel.FieldName} {(sortModel.SortDirection == SortDirection.Descending ? "desc" : "asc")}");
            }
        }
        if (sortPredicates.Any())
        {
            Sorting = sortPredicates.JoinAsString(", ");
        }
        else
        {
            Sorting = string.Empty;
        }
        var filterPredicates = new List<string>();
        foreach (var filterModel in queryModel.FilterModel)
        {
            foreach (var tableFilter in filterModel.Filters)
            {
                // Filters without a value are dropped, except IsNull and IsNotNull, which need no
                // value.
                if (tableFilter.Value is null == false || tableFilter.FilterCompareOperator == TableFilterCompareOperator.IsNull || tableFilter.FilterCompareOperator == TableFilterCompareOperator.IsNotNull)
                {
                    var condition = tableFilter.FilterCondition == TableFilterCondition.And ? "and" : "or";
                    var compare = string.Empty; var val = string.Empty;
                    if (tableFilter.Value is null == false)
                    {
                        val = tableFilter.Value.ToString();
                        // Numbers and booleans go in bare; every other value is quoted, with
                        // backslashes and quotes escaped, so a"b becomes "a\"b".
                        if (!(filterModel is FilterModel<int>
                            || filterModel is FilterModel<int?>
                            || filterModel is FilterModel<long>
                            || filterModel is FilterModel<long?>
                            || filterModel is FilterModel<double>
                            || filterModel is FilterModel<double?>
                            || filterModel is FilterModel<decimal>
                            || filterModel is FilterModel<decimal?>
                            || filterModel is FilterModel<bool>
                            || filterModel is FilterModel<bool?>))
                        {
                            val = $"\"{val.Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
                        }
                    }
                    // For example, field Name with Contains and value abc produces "and
                    // Name.Contains("abc")"; GreaterThan with 3 on Age produces "and Age> 3".
                    switch (tableFilter.FilterCompareOperator)
                    {
                        case TableFilterCompareOperator.Equals:
                            compare = $".Equals({val})";
                            break;
                        case TableFilterCompareOperator.Contains:
                            compare = $".Contains({val})";
                            break;
                        case TableFilterCompareOperator.StartsWith:
                            compare = $".StartsWith({val})";
                            break;
                        case TableFilterCompareOperator.EndsWith:
                            compare = $".EndsWith({val})";
                            break;
                        case TableFilterCompareOperator.GreaterThan:
                            compare = $"> {val}";
                            break;
                        case TableFilterCompareOperator.LessThan:
                            compare = $"< {val}";
                            break;
                        case TableFilterCompareOperator.GreaterThanOrEquals:
                            compare = $">= {val}";
                            break;
                        case TableFilterCompareOperator.LessThanOrEquals:
                            compare = $"<= {val}";
                            break;
                        case TableFilterCompareOperator.Condition:
                            compare = $"== {val}";
                            break;
                        case TableFilterCompareOperator.NotEquals:
                            compare = $".Equals({val}) == false";
                            break;
                        case TableFilterCompareOperator.IsNull:
                            compare = $"== null";
                            break;
                        case TableFilterCompareOperator.IsNotNull:
                            compare = $"!= null";
                            break;
                        case TableFilterCompareOperator.NotContains:
                            compare = $".Contains({val}) == false";
                            break;
                        case TableFilterCompareOperator.TheSameDateWith:
                            compare = $".Equals({val})";
                            break;
                        // Any operator not listed falls back to a Contains test.
                        default:
                            compare = $".Contains({val})";
                            break;
                    }
                    // Each predicate begins with its own "and" or "or" connector.
                    filterPredicates.Add($"{condition} {filterModel.FieldName}{compare}");
                }
            }
        }
        if (filterPredicates.Count > 0)
        {
            // The predicates are joined with spaces and the first connector is cut off, so ["and
            // Name.Contains("a")", "or Age> 3"] becomes "Name.Contains("a") or Age> 3".
            Filter = filterPredicates.JoinAsString(" ").Substring(filterPredicates[0].IndexOf(' ') + 1);
        }
        else
        {
            Filter = string.Empty;
        }
        // Reload only when a sort or filter is set now or was set before; an event that leaves
        // both empty on both sides does not hit the service.
        if (Sorting.IsNullOrWhiteSpace() is false || Filter.IsNullOrWhiteSpace() is false || oldSorting.IsNullOrWhiteSpace() is false || oldFilter.IsNullOrWhiteSpace() is false)
        {
            await LoadDataIfNeededAsync(
                () => LoadDataAsync(showLoading: true),   // 重新加载数据
                reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
                showLoading: true);                       // 显示加载Loading
        }
    }

    //多列合并
    protected List<string> SortPredicates { get; set; }

    //多列合并
    protected List<string> FilterPredicates { get; set; }

    /// <summary>
    /// A non-blank Sorting from the table replaces SortPredicates entirely, while FilterPredicates
    /// and Filter are always combined with " and ", for example "IsActive == true and
    /// Name.Contains("a")".
    /// </summary>
    protected void JointQuerysorting(out string sortingStr, out string predicateStr)
    {
        var sortPredicates = new List<string>();
        if (Sorting.IsNullOrWhiteSpace() is false)
        {
            sortPredicates.Add(Sorting);
        }
        else
        {
            if (SortPredicates != null)
            {
                sortPredicates.AddRange(SortPredicates);
            }
        }
        var filterPredicates = new List<string>();
        if (FilterPredicates != null)
        {
            filterPredicates.AddRange(FilterPredicates);
        }
        if (Filter.IsNullOrWhiteSpace() is false)
        {
            filterPredicates.Add(Filter);
        }
        sortingStr = sortPredicates.JoinAsString(", ");
        predicateStr = filterPredicates.JoinAsString(" and ");
    }

    /// <summary>
    /// Tuple form of JointQuerysorting, for callers that cannot use out parameters, such as lambdas
    /// and async methods.
    /// </summary>
    protected (string Sorting, string Predicate) GetJointQuerysorting()
    {
        JointQuerysorting(out string sorting, out string predicate);
        return (sorting, predicate);
    }

    protected TDto ItemType22 { get; set; } = default!;

    protected virtual async Task DeleteSelectedItemsAsync()
    {

    }

    protected virtual async Task CloneItemAsync(Guid uid)
    {

    }

    /// <summary>
    /// 重置搜索
    /// </summary>
    /// <returns></returns>
    protected virtual async Task ResetFiltersAsync()
    {
        // Only these two strings are cleared; PageIndex, SortPredicates and FilterPredicates keep
        // their values, so the reload still applies the extra predicates.
        Filter = string.Empty;
        Sorting = string.Empty;
     
        await LoadDataIfNeededAsync(
            () => LoadDataAsync(showLoading: true),   // 重新加载数据
            reloadIfPreviousFailed: true,             // 即使之前失败也重新加载
            showLoading: true);                       // 显示加载Loading
    }

    /// <summary>
    /// 显示高级筛选
    /// </summary>
    protected void ToggleAdvancedFilters()
    {
        // This only flips the flag that shows or hides the advanced filter controls; no data is
        // reloaded.
        ShowAdvancedFilters = !ShowAdvancedFilters;
    }
}
