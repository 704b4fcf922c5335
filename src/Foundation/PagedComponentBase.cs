/*
 * Provides the base for paged table components: a subclass supplies one page of data through
 * FillPageDataAsync, and LoadDataAsync fills in a missing page size or index, stores the returned
 * page in Result and steps back to the last page when the index has run past the end. Search,
 * pagination, table sort/filter changes, refresh and reset all reload through
 * LoadDataIfNeededAsync wrapping LoadDataAsync, and non-modal pages also write size and index into
 * the URL query. OnChange turns the table's sort and filter models into dynamic expression strings
 * held in Sorting and Filter, which JointQuerysorting and GetJointQuerysorting hand out. Row
 * selection lives in a RowSelectionStore that survives page changes; the constructor subscribes to
 * its Changed event and DisposeAsync removes that subscription.
 */
namespace Oblalix.Web.Foundation;

/// <summary>
/// 分页列表组件的基类。
/// 继承自 <see cref="AppComponentBase{TService}"/>，封装了分页、排序、过滤、
/// 行选择、表格刷新等通用能力，子类只需关注"如何从服务端拉取一页数据"即可。
/// 配合 AntDesign 的 antTable 组件使用。
/// </summary>
/// <typeparam name="TService">基础技术服务（Application Service）的类型</typeparam>
/// <typeparam name="TDto">单行数据（DTO）的类型，必须实现 IEntityDto</typeparam>
/// <typeparam name="TKey">实体主键的类型</typeparam>
public abstract class PagedComponentBase<TService, TDto, TKey> : AppComponentBase<TService>
    where TService : IApplicationService
    where TDto : class, IEntityDto<TKey>
{
    /// <summary>
    /// 子类须实现的数据拉取逻辑，返回当前页的分页结果。
    /// </summary>
    protected abstract Task<PagedResultDto<TDto>> FillPageDataAsync();

    /// <summary>
    /// 组件释放时取消行选择变更事件订阅，避免 SelectionStore 持有组件引用导致泄漏。
    /// </summary>
    public override async ValueTask DisposeAsync()
    {
        // Removes the handler attached in the constructor, so the store's event no longer holds a
        // delegate to this instance.
        SelectionStore.Changed -= OnSelectionStoreChanged;
        await base.DisposeAsync();
    }

    /// <summary>
    /// URL 中携带的每页记录数，对应查询参数 size，默认 8
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery(Name = "size")]
    public int PageSize { get; set; }

    /// <summary>
    /// URL 中携带的页码，对应查询参数 index，默认第 1 页
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery(Name = "index")]
    public int PageIndex { get; set; }

    /// <summary>
    /// 组合更新的过滤条件（动态 LINQ 表达式，由 TableFilter 生成）
    /// </summary>
    protected string? Filter { get; set; }

    /// <summary>
    /// 搜索关键字（由父组件传入）
    /// </summary>
    [Parameter]
    public string? Keyword { get; set; }

    /// <summary>
    /// 组合更新的排序条件（动态 LINQ 表达式，由 TableSortModel 生成）
    /// </summary>
    protected string? Sorting { get; set; }

    /// <summary>
    /// 是否以模态框形式打开，true 时不修改 URL 查询参数，避免污染浏览器历史
    /// </summary>
    protected bool IsModalDialog { get; set; }

    /// <summary>
    /// 当前页数据结果（含总条数与当前页记录列表）
    /// </summary>
    protected PagedResultDto<TDto>? Result { get; set; }

    /// <summary>
    /// 当前已选中的条目数（跨页累计，由 <see cref="SelectionStore"/> 维护）。
    /// </summary>
    protected int SelectedCount => SelectionStore.Count;

    /// <summary>
    /// 当前表格绑定的选中行集合（跨页累计）。
    /// 把 antTable 的 @bind-SelectedRows 写入 <see cref="SelectionStore"/>，
    /// 以便翻页 / 重新加载时不会丢失已选项；读取返回所有已选项（含其它页的）。
    /// </summary>
    protected IEnumerable<TDto>? SelectedRows
    {
        // Returns every selected item across all pages, not only the rows of the page now shown.
        get => SelectionStore.Items;
        // Writing does not replace the selection; only the rows of the current page are reconciled
        // against the written set.
        set => ReconcileSelection(value);
    }

    /// <summary>
    /// 是否有任何已选行
    /// </summary>
    protected bool IsRowSelected => SelectedCount > 0;

    /// <summary>
    /// 把 antTable 传回的"当前页已选集合"同步到 <see cref="SelectionStore"/>：
    /// 当前页新选的加入、取消的移除，其它页仍保持原样。
    /// 基于 <see cref="Result"/>.Items 即当前页可见记录。
    /// </summary>
    private void ReconcileSelection(IEnumerable<TDto>? rows)
    {
        // Before any page has loaded there are no visible rows to compare against, so the written
        // selection is ignored.
        if (Result?.Items == null)
        {
            return;
        }
        // A null set from the table counts as empty, which deselects every row of the current
        // page. Membership uses the DTO's own equality, so written rows must match the instances
        // in Result.Items.
        var selected = rows?.ToHashSet() ?? new HashSet<TDto>();
        // Only Result.Items are touched: with 3 rows picked on page 1, ticking 1 row on page 2
        // leaves 4 selected in the store.
        SelectionStore.ReconcilePage(Result.Items, selected.Contains);
    }

    /// <summary>
    /// 行选择集合变化时触发重绘。
    /// </summary>
    private void OnSelectionStoreChanged()
    {
        // The returned task is discarded; InvokeAsync runs the re-render on the component's
        // dispatcher.
        _ = InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// 删除按钮是否禁用：没有选中任何行时禁用
    /// </summary>
    protected bool IsDeleteButtonDisabled => !IsRowSelected;

    /// <summary>
    /// 当前结果是否为空（没有任何数据行），用于控制"暂无数据"提示
    /// </summary>
    protected bool IsZeroItem => Result is null || !Result.Items.Any();

    /// <summary>
    /// 表格尺寸：Small / Middle / Default，初始化时从系统设置读取
    /// </summary>
    protected TableSize TableSize { get; set; }

    /// <summary>
    /// 是否启用表格虚拟滚动（数据量大时可大幅提升渲染性能，但会牺牲固定列等部分表格特性）
    /// </summary>
    protected bool EnableVirtualization { get; set; }

    /// <summary>
    /// 是否展开"高级搜索"面板，默认折叠。
    /// </summary>
    protected bool ShowAdvancedFilters { get; set; }

    /// <summary>
    /// 表格右上角的总数展示文案，支持本地化（Paged:TotalText）
    /// </summary>
    protected string? TotalText => string.Format(L["Paged:TotalText"]!, Result!.TotalCount);

    /// <summary>
    /// 过滤器"启用状态"快捷下拉的当前值，null 表示不过滤
    /// </summary>
    protected bool? IsEnabled { get; set; }

    /// <summary>
    /// 表格的首次 OnChange 回调只做标记，不触发查询
    /// </summary>
    private bool _isTableFirstChange = true;

    /// <summary>
    /// 每页记录数的可选项，显示在分页器中
    /// </summary>
    protected int[] PageSizeItems { get; set; } = new[] { 10, 20, 50, 100, 200 };

    /// <summary>
    /// 是否显示表格边框
    /// </summary>
    protected bool BorderVisibility { get; set; } = true;

    /// <summary>
    /// 分页器位置，如 bottomRight（右下角）、topCenter 等
    /// </summary>
    protected string PaginationPosition { get; set; } = "bottomRight";

    /// <summary>
    /// 表格列隐藏开关，默认 true
    /// </summary>
    protected bool IsHiddenColumn { get; set; } = true;

    /// <summary>
    /// 默认列表布局（较小的响应式断点）：1/2/4/5/6/7 列
    /// </summary>
    protected ListGridType DefaultResponsiveGrid = new()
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
    /// 大列表布局（较大的响应式断点）：更宽的列宽，适合信息丰富的卡片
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
    /// 启用状态的下拉选项字典，由子类或 IsEnabled 相关逻辑使用
    /// </summary>
    protected Dictionary<string, bool> IsEnabledData { get; set; } = new();

    /// <summary>
    /// 当前行选集合，跨页累计；搜索、过滤条件变化或重置时清空。
    /// 通过 <see cref="SelectionStore.Changed"/> 与 antTable 的 @bind-SelectedRows 同步，
    /// 保证翻页时不会丢失已选项。
    /// </summary>
    protected RowSelectionStore<TDto, TKey> SelectionStore { get; } = new();

    /// <summary>
    /// 缓存的 DTO 类型，避免模板每次渲染都调用 GetType()
    /// </summary>
    protected Type ItemType { get; set; } = typeof(TDto);

    /// <summary>
    /// 构造函数，订阅 <see cref="SelectionStore.Changed"/> 让行选集合变化时触发重绘。
    /// </summary>
    protected PagedComponentBase()
    {
        // Attached once per instance here, before any parameters are set; DisposeAsync detaches
        // it.
        SelectionStore.Changed += OnSelectionStoreChanged;
    }

    /// <summary>
    /// 生成一个随机的 AntDesign 预设颜色（如 blue、red 等），常用于示例数据着色
    /// </summary>
    public string RandomPresetColor()
    {
        // Picks a position from 0 to the member count minus one.
        var index = new Random().Next(0, Enum.GetValues(typeof(PresetColor)).Length);
        // Looks up the member whose numeric value equals that position.
        return Enum.GetName(typeof(PresetColor), index)!;
    }


    /// <summary>
    /// 组件初始化时执行：设置页面标题、填充状态选项、调用基类初始化，并从系统设置中读取表格样式配置。
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // 在浏览器中运行时先显示加载态
        if (OperatingSystem.IsBrowser())
        {
            // Outside the browser the flag stays as it is; with showLoading true, LoadDataAsync
            // clears it after the first load.
            IsLoading = true;
        }

        PageTitle = $"{SubTitle}-{LayoutState.AppTitle}";

        // Dictionary.Add throws on a duplicate key; this is safe here because OnInitializedAsync
        // runs only once per component instance.
        IsEnabledData.Add("启用", true);
        IsEnabledData.Add("禁用", false);

        await base.OnInitializedAsync();

        var tableSizeStr = await SettingProvider.GetOrNullAsync("App.TableStyle.TableSize");
        // A missing (null) or unrecognised setting falls back to TableSize.Default.
        TableSize = tableSizeStr switch
        {
            "Small" => TableSize.Small,
            "Middle" => TableSize.Middle,
            _ => TableSize.Default,
        };

        var paginationPosition = await SettingProvider.GetOrNullAsync("App.TableStyle.PaginationPosition");
        // A blank setting keeps the default "bottomRight".
        if (!string.IsNullOrWhiteSpace(paginationPosition))
        {
            PaginationPosition = paginationPosition;
        }

        var borderVisibility = await SettingProvider.GetOrNullAsync("App.TableStyle.Bordered");
        if (!string.IsNullOrWhiteSpace(borderVisibility))
        {
            // Convert.ToBoolean accepts "true"/"false" in any letter case; any other text throws
            // FormatException.
            BorderVisibility = Convert.ToBoolean(borderVisibility);
        }

        await Task.CompletedTask;
    }

    /// <summary>
    /// 当 Blazor 接收到新参数（路由参数、层叠参数等）时触发。
    /// ⚠️ 关键点：Prerender（预渲染）阶段不执行异步请求，避免 SSR 阶段的竞态。
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();

        // 仅在交互阶段加载
        if (!IsInteractive)
        {
            // During prerendering the method returns here, so Result stays null and nothing is
            // loaded until the interactive render.
            return;
        }

        // Parameter changes, such as the size and index query values, reload with the loading
        // overlay shown.
        await LoadDataIfNeededAsync(() => LoadDataAsync(true));
    }

    /// <summary>
    /// 渲染完成后交由基类处理。
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// 重新加载当前页数据列表。
    /// </summary>
    protected Task RefreshAsync()
    {
        // Calling LoadDataAsync with no argument uses the default showLoading = true, so a refresh
        // also shows the overlay.
        return LoadDataIfNeededAsync(() => LoadDataAsync());
    }

    /// <summary>
    /// 实际的分页数据加载逻辑：从服务端获取数据并写入 Result；
    /// 若当前页已无数据（如删除后），退回上一页重新加载。
    /// </summary>
    /// <param name="showLoading">true 时加载前后会显示 / 关闭全屏加载中遮罩</param>
    protected async Task LoadDataAsync(bool showLoading = true)
    {
        // 0 is the int default, meaning no size query parameter was supplied.
        if (PageSize == 0)
        {
            PageSize = 8; //设置表格一页显示8的数据
        }
        // Only 0 is replaced; any other value from the URL is used as it is.
        if (PageIndex == 0)
        {
            PageIndex = 1; //从第一页开始
        }

        // With showLoading false the IsLoading flag is left untouched for the whole load.
        if (showLoading)
        {
            IsLoading = true;
        }

        // 拉取本页数据
        Result = await FillPageDataAsync();

        // 如果删除后（或页码超出）当前页没数据，退回到最后一页并重新拉取（防止出现空白页）
        if (Result.TotalCount > 0 && Result.TotalCount <= (PageSize * (PageIndex - 1)))
        {
            // 部分数据被删除，退回最后一页重新获取数据
            PageIndex = (int)((Result.TotalCount - 1) / PageSize) + 1;
            // Example: TotalCount 21, PageSize 10, PageIndex 4 gives 21 <= 30, so PageIndex
            // becomes (20 / 10) + 1 = 3 and the page is fetched again. When TotalCount is 0 there
            // is no retry, and the empty page is kept.
            await LoadDataAsync(showLoading);
        }
        else
        {
            // The overlay is cleared only on this path, so a retried load clears it inside the
            // recursive call instead.
            if (showLoading)
            {
                IsLoading = false;
            }

            // InvokeAsync makes sure StateHasChanged runs on the component's dispatcher.
            await InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// 搜索框 / 回车触发的新搜索：重置页码到第 1 页、清空已选行，然后重新加载。
    /// 如果页面允许直接浏览（不是模态框），顺便更新 URL 查询参数。
    /// </summary>
    protected async Task SearchDataAsync()
    {
        // The selection is cleared before reloading so that picks from the earlier result set are
        // not carried into the new search.
        SelectionStore.Reset();
        PageIndex = 1;

        // Modal dialogs skip the URL update; both branches then reload the same way.
        if (!IsModalDialog)
        {
            // GetUriWithQueryParameters replaces or adds only size and index and keeps the other
            // query parameters.
            NavManager.NavigateTo(NavManager.GetUriWithQueryParameters(new Dictionary<string, object?>
            {
                ["size"] = PageSize,
                ["index"] = PageIndex,
            }));

            await LoadDataIfNeededAsync(() => LoadDataAsync(true));
        }
        else
        {
            await LoadDataIfNeededAsync(() => LoadDataAsync(true));
        }
    }

    /// <summary>
    /// 搜索框回车键处理：输入回车触发搜索
    /// </summary>
    /// <param name="e">键盘事件参数，可区分具体哪个按键</param>
    /// <returns></returns>
    protected virtual async Task HandleKeyDown(KeyboardEventArgs e)
    {
        // 获取键码值或具体哪个按键被按下
        if (e.Key == "Enter")
        {
            // Any key other than Enter is ignored.
            await SearchDataAsync();
        }
    }

    /// <summary>
    /// 分页器切换处理：用户点击不同的页码或改变每页条数时触发。
    /// - 同页同大小 → 无需处理
    /// - 修改页码   → 更新 PageIndex 并重新获取页面数据
    /// - 修改大小   → 更新 PageSize 并回到第 1 页重获数据
    /// 如果页面不是模态框，会顺便更新 URL。
    /// </summary>
    protected async Task PaginationChangedAsync(PaginationEventArgs e)
    {
        // When both page and size are unchanged, nothing is navigated or reloaded.
        if (e.PageSize.Equals(PageSize) && e.Page.Equals(PageIndex))
        {
            return;
        }

        if (e.PageSize.Equals(PageSize))
        {
            if (!e.Page.Equals(PageIndex))
            {
                // Changing only the page keeps the current size.
                PageIndex = e.Page;
            }
        }
        else
        {
            // A new size resets the page to 1, because the old index may lie beyond the new page
            // count.
            PageSize = e.PageSize;
            PageIndex = 1;
        }

        // Same split as in SearchDataAsync: only non-modal pages write size and index into the
        // URL.
        if (!IsModalDialog)
        {
            // 非模态框页面同步更新 URL 查询参数
            NavManager.NavigateTo(NavManager.GetUriWithQueryParameters(new Dictionary<string, object?>
            {
                ["size"] = PageSize,
                ["index"] = PageIndex,
            }));

            await LoadDataIfNeededAsync(() => LoadDataAsync(true));
        }
        else
        {
            await LoadDataIfNeededAsync(() => LoadDataAsync(true));
        }
    }

    /// <summary>
    /// AntDesign 表格（TableFilter / 列排序 / 手动筛选条件变更）触发的通用查询回调。
    /// 1. 把表格状态转换为 API 可识别的排序字符串（如 "Name asc"）和谓词字符串
    ///    （如 "Name.Contains(\"张\") and Status == true"）。
    /// 2. 过滤条件变化时清空已选行；排序或过滤条件非空（或刚被清空）时重新加载数据。
    /// 表格的首次回调被忽略。
    /// </summary>
    protected async Task OnChange(QueryModel<TDto> queryModel)
    {
        // The first callback only clears the flag; Sorting, Filter and the data are left as they
        // are.
        if (_isTableFirstChange)
        {
            _isTableFirstChange = false;
        }
        else
        {
            // Null is normalised to empty, so the later ordinal comparison treats null and "" as
            // the same filter.
            var oldFilter = Filter ?? string.Empty;
            // Kept so the reload check can tell whether a sort was just cleared.
            var oldSorting = Sorting;

            // 转换排序条件（ASC/DESC 拼接，如 "Name asc, Age desc"）
            List<string> sortList = [];
            foreach (var item in queryModel.SortModel)
            {
                if (item.SortDirection != SortDirection.None)
                {
                    // Columns with direction None are skipped; the others become, for example,
                    // "Name asc" or "Age desc".
                    sortList.Add(item.FieldName + " " + (item.SortDirection == SortDirection.Descending ? "desc" : "asc"));
                }
            }
            if (sortList.Count != 0)
            {
                Sorting = string.Join(", ", sortList);
            }
            else
            {
                // With no sorted columns Sorting becomes empty rather than null.
                Sorting = string.Empty;
            }

            // 转换过滤条件（把 AntDesign 的 filter 模型转成 API 用的动态表达式）
            List<string> filterList = [];
            foreach (var item in queryModel.FilterModel)
            {
                // Each filter entry of each column becomes one clause in filterList.
                foreach (var filter in item.Filters)
                {
                    // 跳过无过滤值且不是判空类的条件
                    if (filter.Value == null &&
                        filter.FilterCompareOperator != TableFilterCompareOperator.IsNull &&
                        filter.FilterCompareOperator != TableFilterCompareOperator.IsNotNull)
                    {
                        // Value-less filters are dropped unless they are IsNull or IsNotNull,
                        // which need no operand.
                        continue;
                    }

                    const string andOperator = "and";

                    // The condition is compared by its name; anything other than And becomes "or".
                    var filterOperator = filter.FilterCondition.ToString() == "And" ? andOperator : "or";

                    string filterPattern = string.Empty;
                    string filterValue = string.Empty;

                    if (filter.Value != null)
                    {
                        filterValue = filter.Value.ToString()!;

                        // 非数值、非布尔类型需要加引号，让 API 端按字符串字面值解析
                        if (item is not FilterModel<int> and not
                            FilterModel<int?> and not
                            FilterModel<long> and not
                            FilterModel<long?> and not
                            FilterModel<double> and not
                            FilterModel<double?> and not
                            FilterModel<decimal> and not
                            FilterModel<decimal?> and not
                            FilterModel<bool> and not
                            FilterModel<bool?>)
                        {
                            // String, date, enum and any other non-listed types are quoted.
                            // Backslashes are escaped before quotes so the added escapes are not
                            // doubled: a"b\c becomes "a\"b\\c".
                            filterValue = string.Format("\"{0}\"", filterValue.Replace("\\", "\\\\").Replace("\"", "\\\""));
                        }
                    }

                    // 把 AntDesign 的比较符号（Equals、Contains 等）翻译成 API 的动态表达式
                    switch (filter.FilterCompareOperator)
                    {
                        // Method-style operators attach directly to the field name
                        // (Name.Equals("x")), while comparison operators begin with a space (Age >
                        // 5).
                        case TableFilterCompareOperator.Equals:
                            filterPattern = $".Equals({filterValue})";
                            break;
                        case TableFilterCompareOperator.Contains:
                            filterPattern = $".Contains({filterValue})";
                            break;
                        case TableFilterCompareOperator.StartsWith:
                            filterPattern = $".StartsWith({filterValue})";
                            break;
                        case TableFilterCompareOperator.EndsWith:
                            filterPattern = $".EndsWith({filterValue})";
                            break;
                        case TableFilterCompareOperator.GreaterThan:
                            filterPattern = $"> {filterValue}";
                            break;
                        case TableFilterCompareOperator.LessThan:
                            filterPattern = $"< {filterValue}";
                            break;
                        case TableFilterCompareOperator.GreaterThanOrEquals:
                            filterPattern = $">= {filterValue}";
                            break;
                        case TableFilterCompareOperator.LessThanOrEquals:
                            filterPattern = $"<= {filterValue}";
                            break;
                        case TableFilterCompareOperator.Condition:
                            filterPattern = $"== {filterValue}";
                            break;
                        case TableFilterCompareOperator.NotEquals:
                            // Negations are written as the positive call followed by "== false".
                            filterPattern = $".Equals({filterValue}) == false";
                            break;
                        // IsNull and IsNotNull ignore filterValue, which stays empty for them.
                        case TableFilterCompareOperator.IsNull:
                            filterPattern = $"== null";
                            break;
                        case TableFilterCompareOperator.IsNotNull:
                            filterPattern = $"!= null";
                            break;
                        case TableFilterCompareOperator.NotContains:
                            filterPattern = $".Contains({filterValue}) == false";
                            break;
                        // Same-date filters produce the same expression as Equals.
                        case TableFilterCompareOperator.TheSameDateWith:
                            filterPattern = $".Equals({filterValue})";
                            break;
                        default:
                            // Any operator not listed falls back to Contains.
                            filterPattern = $".Contains({filterValue})";
                            break;
                    }

                    // Each clause carries its own leading connector, for example "and
                    // Name.Contains(\"a\")".
                    filterList.Add($"{filterOperator} {item.FieldName}{filterPattern}");
                }
            }

            // The joined string starts with filterList[0], so cutting up to the first space drops
            // that clause's connector: ["and A == 1", "or B == 2"] becomes "A == 1 or B == 2".
            if (filterList.Count > 0)
            {
                // 拼接完整的动态过滤表达式（去掉首个条件前的 and / or）
                Filter = string.Join(" ", filterList).Substring(filterList[0].IndexOf(' ') + 1);
            }
            else
            {
                // With no usable filters Filter becomes empty, never null.
                Filter = string.Empty;
            }

            // 过滤条件变化时清空跨页已选项
            if (!string.Equals(Filter, oldFilter, StringComparison.Ordinal))
            {
                // Only a change to Filter clears the selection; a change to sorting alone keeps
                // it.
                SelectionStore.Reset();
            }

            // 排序或过滤条件非空，或刚被清空时重新加载
            if (!(Sorting.IsNullOrWhiteSpace() && Filter.IsNullOrWhiteSpace() && oldSorting.IsNullOrWhiteSpace() && oldFilter.IsNullOrWhiteSpace()))
            {
                // No reload happens only when the old and new sort and filter are all blank, so
                // clearing the last filter still reloads the data.
                await LoadDataIfNeededAsync(() => LoadDataAsync(true));
            }
        }
    }

    /// <summary>
    /// 把 Sorting / Filter 拼接为服务端动态排序与筛选使用的字符串。
    /// </summary>
    protected void JointQuerysorting(out string sortingStr, out string predicateStr)
    {
        List<string> sorting = [];
        if (!Sorting.IsNullOrWhiteSpace())
        {
            sorting.Add(Sorting!);
        }

        List<string> predicate = [];
        if (!Filter.IsNullOrWhiteSpace())
        {
            predicate.Add(Filter!);
        }

        // Each list holds at most one entry, so the results are simply Sorting and Filter, or an
        // empty string when blank, never null.
        sortingStr = sorting.JoinAsString(", ");
        predicateStr = predicate.JoinAsString(" and ");
    }

    /// <summary>
    /// 以元组形式返回拼接好的 Sorting / Filter 字符串。
    /// </summary>
    protected (string, string) GetJointQuerysorting()
    {
        // The tuple order is (sorting, predicate).
        JointQuerysorting(out var sortingStr, out var predicateStr);
        return (sortingStr, predicateStr);
    }

    /// <summary>
    /// 用于 antTable 的列定义中引用 DTO 类型（不同于 ItemType，用于泛型约束）。
    /// </summary>
    protected TDto ItemType22 { get; set; } = default!;

    /// <summary>
    /// 删除所有选中项。默认为空，由子类按各自业务重写。
    /// </summary>
    protected virtual async Task DeleteSelectedItemsAsync()
    {
    }

    /// <summary>
    /// 克隆指定行数据。默认为空，由子类按各自业务重写。
    /// </summary>
    /// <param name="uid">待克隆行的主键 Id</param>
    protected virtual async Task CloneItemAsync(Guid uid)
    {
    }

    /// <summary>
    /// 清空已选项、过滤条件与排序，并重新从服务端加载数据。
    /// </summary>
    protected virtual async Task ResetFiltersAsync()
    {
        // Keyword, IsEnabled, PageIndex and PageSize are left unchanged; only the selection,
        // filter and sort are cleared.
        SelectionStore.Reset();
        Filter = string.Empty;
        Sorting = string.Empty;

        await LoadDataIfNeededAsync(() => LoadDataAsync(true));
    }

    /// <summary>
    /// 切换高级搜索面板的展开 / 折叠状态。
    /// </summary>
    protected void ToggleAdvancedFilters()
    {
        // Only flips the flag; the panel's markup reads it on the next render.
        ShowAdvancedFilters = !ShowAdvancedFilters;
    }

    /// <summary>
    /// 可选排序字段集合（供子类在列头或高级搜索面板中使用）。
    /// </summary>
    protected List<string>? SortPredicates { get; set; }
}
