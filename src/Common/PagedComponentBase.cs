/*
 * Base for paged list pages built on Ant Design tables. Initialization reads the table style
 * settings and, in the browser, marks client initialization as started in LayoutState. Parameter
 * changes, searches, pagination and table changes, refreshes and resets each hand LoadDataAsync to
 * LoadDataIfNeededAsync. LoadDataAsync normalizes PageSize and PageIndex, calls the abstract
 * FillPageDataAsync and stores Result. OnChange turns the table's QueryModel into the Sorting and
 * Filter strings, and JointQuerysorting merges those with SortPredicates and FilterPredicates for
 * subclasses. After a browser render with loaded data, the prerender state is hidden once.
 */
using AntDesign;
using AntDesign.TableModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Logging;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Content;
using Volo.Abp.ObjectExtending;
using Microsoft.JSInterop;

namespace Oblalix.Web.Common;

/// <summary>
/// 列表页面基类
/// </summary>
/// <typeparam name="TService"></typeparam>
/// <typeparam name="TDto"></typeparam>
public abstract class PagedComponentBase<TService, TDto> : AppComponentBase<TService>
    where TService : IApplicationService where TDto : class
{
    /// <summary>
    /// Set on the first browser pass through CompleteClientInitializationIfNeededAsync, so the
    /// LayoutState completion and the JS hide call happen at most once per component instance.
    /// </summary>
    private bool _clientInitCompleted;

    /// <summary>
    /// Default sort clauses. JointQuerysorting uses them only while Sorting is blank.
    /// </summary>
    protected List<string> SortPredicates { get; set; }
    /// <summary>
    /// Fixed predicate clauses. JointQuerysorting always places them before Filter, joined with "
    /// and ".
    /// </summary>
    protected List<string> FilterPredicates { get; set; }
    protected abstract Task<PagedResultDto<TDto>> FillPageDataAsync();

    /// <summary>
    /// Bound from the "size" query value. When it is absent it reads 0, which LoadDataAsync
    /// replaces with 8.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery(Name = "size")]
    public int PageSize { get; set; }

    /// <summary>
    /// One-based page number bound from the "index" query value; 0 becomes 1 in LoadDataAsync.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery(Name = "index")]
    public int PageIndex { get; set; }

    /// <summary>
    /// Predicate text built by OnChange, for example Name.Contains("x") and Age&gt; 3.
    /// </summary>
    protected string Filter { get; set; }

    protected string Keywords { get; set; }

    /// <summary>
    /// Sort text built by OnChange, for example "Name desc, Age asc"; blank when no column is
    /// sorted.
    /// </summary>
    protected string Sorting { get; set; }

    protected bool IsModalDialog { get; set; }

    protected int[] PageSizeItems { get; set; } = [10,20,50,100,200];

    protected PagedResultDto<TDto> Result { get; set; }

    protected IEnumerable<TDto> SelectedRows { get; set; }

    /// <summary>
    /// True only when rows are selected and the current page has items. It reads Result.Items, so
    /// Result must already be loaded.
    /// </summary>
    protected bool IsRowSelected => SelectedRows != null && SelectedRows.Any() && Result.Items.Any();

    protected bool IsDeleteButtonDisabled => !IsRowSelected;

    /// <summary>
    /// Treats a null Result, as before the first load, as zero items.
    /// </summary>
    protected bool IsZeroItem => Result == null || !Result.Items.Any();

    /// <summary>
    /// 表格的样式类型
    /// </summary>
    protected TableSize TableSize { get; set; }

    /// <summary>
    /// 表格虚拟化
    /// </summary>
    protected bool EnableVirtualization { get; set; }

    protected bool BorderVisibility { get; set; } = true;

    protected string PaginationPosition { get; set; } = "bottomRight";

    protected bool ShowAdvancedFilters { get; set; } = false;

    /// <summary>
    /// Inserts TotalCount into the localized text, so Result must be non-null when this is read.
    /// </summary>
    protected string TotalText => string.Format(L["Paged:TotalText"], Result.TotalCount);
    protected ListGridType DefaultResponsiveGrid = new()
    {
        Gutter = 16,

        Xs = 1,
        Sm = 2,
        Md = 4,
        Lg = 5,
        Xl = 6,
        Xxl = 7

    };

    /// <summary>
    /// Uses fewer columns than DefaultResponsiveGrid from Lg upward: 4/5/5 against 5/6/7.
    /// </summary>
    protected ListGridType LargeResponsiveGrid = new()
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
    /// 查询启用和停用的标识
    /// </summary>
    protected Dictionary<string, bool> IsEnabledData { get; set; } = new Dictionary<string, bool>();

    protected bool? IsEnabled { get; set; }

    /// <summary>
    /// Wraps the given title text in a div. The sequence numbers 0 and 2 are fixed per source
    /// position, as the render tree builder expects.
    /// </summary>
    protected RenderFragment<string> ModalTitleFragment = modalTitle => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddContent(2, modalTitle);
        builder.CloseElement();
    };

    protected Type ItemType { get; set; } = typeof(TDto);

    public string RandomPresetColor()
    {
        // Next excludes the upper bound, so the integer falls in [0, number of members). It is
        // mapped back by underlying value, which yields a name when the enum's values run from 0
        // to count-1.
        int rndValue = new Random().Next(0, Enum.GetValues(typeof(PresetColor)).Length);
        return Enum.GetName(typeof(PresetColor), rndValue);
    }

    protected override async Task OnInitializedAsync()
    {
        if (OperatingSystem.IsBrowser())
        {
            LayoutState.BeginClientInitialization();
        }

        PageTitle = string.Format("{0}-{1}", SubTitle, LayoutState.AppTitle);
        // Dictionary.Add throws on a duplicate key. OnInitializedAsync runs once per component
        // instance, so these two labels are added once.
        IsEnabledData.Add("启用", true);
        IsEnabledData.Add("禁用", false);
        await base.OnInitializedAsync();

        var strTableSize = await SettingProvider.GetOrNullAsync("App.TableStyle.TableSize");
        // A missing or unrecognized setting falls back to TableSize.Default.
        TableSize = strTableSize switch
        {
            "Small" => TableSize.Small,
            "Middle" => TableSize.Middle,
            _ => TableSize.Default
        };

        var strPaginationPosition = await SettingProvider.GetOrNullAsync("App.TableStyle.PaginationPosition");
        // A blank setting keeps the "bottomRight" default.
        if (!string.IsNullOrWhiteSpace(strPaginationPosition))
        {
            PaginationPosition = strPaginationPosition;
        }

        var strBorderVisibility = await SettingProvider.GetOrNullAsync("App.TableStyle.Bordered");
        if (!string.IsNullOrWhiteSpace(strBorderVisibility))
        {
            // Convert.ToBoolean accepts "true" and "false" in any casing and throws
            // FormatException on other text.
            BorderVisibility = Convert.ToBoolean(strBorderVisibility);
        }

        await Task.CompletedTask;
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        // Runs on every parameter set, including query-string changes to "size" or "index", so the
        // list reloads with the new PageSize and PageIndex.
        await LoadDataIfNeededAsync(() => LoadDataAsync(true), updateState: true);
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // 客户端预渲染场景下，客户端首次交互重渲染后仍可能保持预渲染表格内容；
        // 必须在真实表格渲染完成后隐藏预渲染态，避免看到第一页到最后一页的闪动。
        if (OperatingSystem.IsBrowser() && Result != null && !IsLoading)
        {
            // Waits until data exists and no load is in progress, so the real table has rendered
            // before the prerender state is hidden.
            await CompleteClientInitializationIfNeededAsync();
        }
    }

    /// <summary>
    /// 等待真实表格渲染后再隐藏客户端预渲染态，避免把生命周期异常或预渲染 DOM 误判为优化失败
    /// </summary>
    /// <returns></returns>
    private async Task CompleteClientInitializationIfNeededAsync()
    {
        if (!OperatingSystem.IsBrowser() || _clientInitCompleted)
        {
            return;
        }

        // Set before the await, so a render that overlaps the JS call does not run the completion
        // a second time.
        _clientInitCompleted = true;
        LayoutState.CompleteClientInitialization();

        try
        {
            await JSRuntime.InvokeVoidAsync("oblalixRenderMode.hide");
        }
        catch
        {
            // 渲染模式指示器是体验层方法，缺失或无缓存记录时不影响真实表格内容显示。
        }
    }

    /// <summary>
    /// 切换高级筛选区域的显示状态
    /// </summary>
    protected void ToggleAdvancedFilters()
    {
        ShowAdvancedFilters = !ShowAdvancedFilters;
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    protected Task RefreshAsync()
    {
        // Reloads with the current PageSize and PageIndex. LoadDataAsync moves back a page if that
        // page is now past the end.
        return LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
    }

    /// <summary>
    /// 数据填充
    /// </summary>
    protected async Task LoadDataAsync(bool showLoading = true)
    {
        Logger.LogWarning("前端准备加载数据" + NavManager.Uri);

        // 0 means the value was missing from the query string.
        if (PageSize == 0)
        {
            PageSize = 8;
        }

        if (PageIndex == 0)
        {
            PageIndex = 1;
        }

        // Cleared on each load, so the selection never refers to rows from a previous result.
        SelectedRows = new List<TDto>();

        if (showLoading)
        {
            // With showLoading false, IsLoading is left as it is and the reload runs without a
            // loading indicator.
            IsLoading = true;
        }

        Result = await FillPageDataAsync();

        // If the current page starts at or past the total count, e.g. 20 items with size 10 on
        // page 3 after deletions, it is empty, so the load steps back to the last page and reloads.
        // Going back is limited by TotalCount != 0.
        if (Result.TotalCount != 0
            && (Result.TotalCount <= PageSize * (PageIndex - 1)))
        {
            // For example, TotalCount 15, PageSize 10 and PageIndex 3 give 15 <= 20, so PageIndex
            // becomes (14 / 10) + 1 = 2 and the page is fetched again. TotalCount is long in ABP's
            // PagedResultDto, hence the cast.
            PageIndex = (int)((Result.TotalCount - 1) / PageSize) + 1;
            await LoadDataAsync(showLoading);
            return;
        }

        if (showLoading)
        {
            IsLoading = false;
        }

        // Rerenders on the renderer's context even when this runs after FillPageDataAsync awaited
        // elsewhere.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// 表格查询
    /// </summary>
    /// <returns></returns>
    protected async Task SearchDataAsync()
    {
        // New criteria can give fewer pages, so searches always start from page 1.
        PageIndex = 1;

        // In a modal the URL is left unchanged, so only the in-memory PageSize and PageIndex
        // change.
        if (!IsModalDialog)
        {
            // forceLoad false keeps the app loaded and replace false adds a history entry, so
            // browser back returns to the previous page settings.
            NavManager.NavigateTo(NavManager.GetUriWithQueryParameters(new Dictionary<string, object>
            {
                ["size"] = PageSize,
                ["index"] = PageIndex
            }), false, false);
            await LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
        }
        else
        {
            await LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
        }
    }

    /// <summary>
    /// 分页改变
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    protected async Task PaginationChangedAsync(PaginationEventArgs e)
    {
        // 如果PageSize和PageIndex都没有改变，直接返回，避免不必要的刷新
        if (e.PageSize.Equals(PageSize) && e.Page.Equals(PageIndex))
        {
            return;
        }
        
        // Only the page changed: keep the size and move to the new page.
        if (e.PageSize.Equals(PageSize))
        {
            if (!e.Page.Equals(PageIndex))
            {
                PageIndex = e.Page;
            }
        }
        else
        {
            // A size change restarts at page 1. For example, size 10 on page 5 switching to size
            // 50 loads page 1 of size 50.
            PageSize = e.PageSize;
            PageIndex = 1;
        }

        if (!IsModalDialog)
        {
            NavManager.NavigateTo(NavManager.GetUriWithQueryParameters(new Dictionary<string, object>
            {
                ["size"] = PageSize,
                ["index"] = PageIndex
            }), false, false);
            await LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
        }
        else
        {
            await LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
        }
    }

    /// <summary>
    /// 表格模型改变
    /// </summary>
    /// <param name="queryModel"></param>
    /// <returns></returns>
    protected async Task OnChange(QueryModel<TDto> queryModel)
    {
        // Kept so that clearing a previously active sort or filter can still trigger a reload
        // below.
        var oldSorting = Sorting;
        var oldFilter = Filter;

        #region 排序条件处理

        var sortCondition = new List<string>();
        foreach (var sortModel in queryModel.SortModel)
        {
            if (!string.IsNullOrWhiteSpace(sortModel.Sort))
            {
                // For example, field "Name" with "descend" gives "Name desc". Any other non-blank
                // Sort value gives "asc".
                sortCondition.Add(sortModel.FieldName + " " + (sortModel.Sort == "descend" ? "desc" : "asc"));
            }
        }
        // With no active sort Sorting is cleared.
        if (sortCondition.Count != 0)
        {
            Sorting = sortCondition.JoinAsString(", ");
        }
        else
        {
            Sorting = string.Empty;
        }

        #endregion

        #region 过滤条件处理

        var filterCondition = new List<string>();
        foreach (var filterModel in queryModel.FilterModel)
        {
            foreach (var filter in filterModel.Filters)
            {
                // Clauses with a null value are skipped, except IsNull and IsNotNull, which need
                // no value.
                if (filter.Value != null
                             || filter.FilterCompareOperator == TableFilterCompareOperator.IsNull
                             || filter.FilterCompareOperator == TableFilterCompareOperator.IsNotNull)
                {
                    // Compared through ToString. Any condition other than And becomes "or".
                    var filtCondition = (filter.FilterCondition).ToString() == TableFilterCondition.And.ToString() ? "and" : "or";
                    var filtCompare = string.Empty;
                    string formatFiltValue = string.Empty;

                    if (filter.Value != null)
                    {
                        formatFiltValue = filter.Value.ToString();

                        // Non-numeric values are quoted as string literals with backslashes and
                        // quotes escaped, e.g. a"b becomes "a\"b"; int, long, double, decimal and
                        // bool stay unquoted.
                        if (!(filterModel is FilterModel<int>)
                            && !(filterModel is FilterModel<int?>)
                            && !(filterModel is FilterModel<long>)
                            && !(filterModel is FilterModel<long?>)
                            && !(filterModel is FilterModel<double>)
                            && !(filterModel is FilterModel<double?>)
                            && !(filterModel is FilterModel<decimal>)
                            && !(filterModel is FilterModel<decimal?>)
                            && !(filterModel is FilterModel<bool>)
                            && !(filterModel is FilterModel<bool?>))
                        {
                            formatFiltValue = formatFiltValue.Replace("\\", "\\\\").Replace("\"", "\\\"");
                            formatFiltValue = $"\"{formatFiltValue}\"";
                        }
                    }

                    // For example, Equals on the string abc gives .Equals("abc"), and GreaterThan
                    // on the int 5 gives "> 5". TheSameDateWith produces the same text as Equals,
                    // and unlisted operators fall back to Contains.
                    switch (filter.FilterCompareOperator)
                    {

                        case TableFilterCompareOperator.Equals:
                            filtCompare = string.Format(".Equals({0})", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.Contains:
                            filtCompare = string.Format(".Contains({0})", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.StartsWith:
                            filtCompare = string.Format(".StartsWith({0})", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.EndsWith:
                            filtCompare = string.Format(".EndsWith({0})", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.GreaterThan:
                            filtCompare = string.Format("> {0}", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.LessThan:
                            filtCompare = string.Format("< {0}", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.GreaterThanOrEquals:
                            filtCompare = string.Format(">= {0}", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.LessThanOrEquals:
                            filtCompare = string.Format("<= {0}", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.Condition:
                            filtCompare = string.Format("== {0}", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.NotEquals:
                            filtCompare = string.Format(".Equals({0}) == false", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.IsNull:
                            // The value is ignored, so a null value still yields a complete
                            // clause.
                            filtCompare = string.Format("== null");
                            break;
                        case TableFilterCompareOperator.IsNotNull:
                            filtCompare = string.Format("!= null");
                            break;
                        case TableFilterCompareOperator.NotContains:
                            filtCompare = string.Format(".Contains({0}) == false", formatFiltValue);
                            break;
                        case TableFilterCompareOperator.TheSameDateWith:
                            filtCompare = string.Format(".Equals({0})", formatFiltValue);
                            break;
                        default:
                            filtCompare = string.Format(".Contains({0})", formatFiltValue);
                            break;
                    }

                    // Each clause carries its connector in front, as in "and Name.Contains("x")".
                    // The Substring below strips the first one.
                    filterCondition.Add(string.Format("{0} {1}{2}", filtCondition, filterModel.FieldName, filtCompare));
                }
            }
        }

        if (filterCondition.Count > 0)
        {
            // Drops the first clause's leading connector, "and " or "or ".
            Filter = filterCondition.JoinAsString(" ").Substring(filterCondition[0].IndexOf(' ') + 1);
        }
        else
        {
            Filter = string.Empty;
        }

        #endregion
        
        // Reloads when a sort or filter is present, or was present before this change, so clearing
        // every column reloads the list without them.
        if (!Sorting.IsNullOrWhiteSpace() || !Filter.IsNullOrWhiteSpace() || !oldSorting.IsNullOrWhiteSpace() || !oldFilter.IsNullOrWhiteSpace())
        {
            // A table change with no sort or filter now and none before does not reload.
            await LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
        }
    }

    /// <summary>
    /// 衔接排序条件
    /// 不含前面的 OrderBy
    /// </summary>
    /// <param name="sortingStr"></param>
    /// <param name="predicateStr"></param>
    protected void JointQuerysorting(out string sortingStr, out string predicateStr)
    {
        var sortList = new List<string>();

        // A table sort replaces SortPredicates entirely instead of being appended to them.
        if (!Sorting.IsNullOrWhiteSpace())
        {
            sortList.Add(Sorting);
        }
        else if (SortPredicates != null)
        {
            sortList.AddRange(SortPredicates);
        }

        var fliterList = new List<string>();

        // For example, FilterPredicates ["IsActive == true"] with Filter Age> 3 gives "IsActive ==
        // true and Age> 3".
        if (FilterPredicates != null)
        {
            fliterList.AddRange(FilterPredicates);
        }

        if (!Filter.IsNullOrWhiteSpace())
        {
            fliterList.Add(Filter);
        }

        // Empty lists give empty strings, not null.
        sortingStr = sortList.JoinAsString(", ");

        predicateStr = fliterList.JoinAsString(" and ");
    }

    /// <summary>
    /// 获取衔接排序条件元组
    /// 不含前面的 OrderBy
    /// </summary>
    protected (string sortingStr, string predicateStr) GetJointQuerysorting()
    {
        // Tuple form of JointQuerysorting, for callers that cannot use out parameters, such as
        // async methods.
        JointQuerysorting(out var sortingStr, out var predicateStr);

        return (sortingStr, predicateStr);
    }

    #region 公共操作

    /// <summary>
    /// 实体类型
    /// </summary>
    protected TDto ItemType22 { get; set; }

    /// <summary>
    /// 可重写的虚方法-删除所选
    /// </summary>
    /// <returns></returns>
    protected virtual Task DeleteSelectedItemsAsync()
    {
        // No-op by default. List pages that support deletion override it.
        return Task.CompletedTask;
    }
    /// <summary>
    /// 可重写的虚方法-复制实体
    /// </summary>
    /// <param name="uid"></param>
    protected virtual Task CloneItemAsync(Guid uid)
    {
        // No-op by default. List pages that support cloning override it.
        return Task.CompletedTask;
    }

    /// <summary>
    /// 复位查询
    /// </summary>
    protected virtual async Task ResetFiltersAsync()
    {
        // Clears only the table's sort and filter. SortPredicates, FilterPredicates and PageIndex
        // are kept.
        Filter = string.Empty;
        Sorting = string.Empty;
        await LoadDataIfNeededAsync(() => LoadDataAsync(), updateState: true);
    }
    #endregion
}
