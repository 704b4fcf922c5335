/*
 * Test doubles that the other classes render: an Item DTO, an in-memory ItemService that
 * implements the app service interface, and page and form subclasses of the library's component
 * bases. Each page exposes protected members of its base through public wrappers, so tests can
 * reach them through page.Instance. Each page also overrides FillPageDataAsync to build an
 * ItemListInput from PageIndex, PageSize, Keyword and the joined sorting and predicate.
 * ItemService records the last list input it received, so tests can see what a page sent.
 */
using System.Text;
using AntDesign.TableModels;
using Microsoft.AspNetCore.Components.Web;
using Oblalix.Http.AbpExtensions;
using Oblalix.Web.AntUI;
using Volo.Abp.Application.Dtos;

namespace Oblalix.Web.UI.Tests;

public class Item : IEntityDto<Guid>
{
    /// <summary>
    /// Each instance gets a fresh Guid, which GetAsync and DeleteManyAsync match on.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    public string Name { get; set; }

    public int Rank { get; set; }
}

public class ItemInput : Item
{
}

public class ItemListInput : IPagedAndSortedResultRequest, IKeywordLookupInput
{
    public int MaxResultCount { get; set; }

    public int SkipCount { get; set; }

    public string Sorting { get; set; }

    public string Filter { get; set; }

    public string Predicate { get; set; }
}

public interface IItemService : IOneAppService<Item, Item, Guid, ItemListInput, Item, Item>
{
    Task<PagedResultDto<Item>> GetListAsync(ItemListInput input);
}

/// <summary>
/// Keeps the items in a list; what the list and CRUD pages call of the backend.
/// </summary>
public class ItemService(int count) : IItemService
{
    /// <summary>
    /// Names are zero-padded to two digits, so count 20 gives item01 to item20. A count of 0 gives
    /// an empty list.
    /// </summary>
    public List<Item> Items { get; } = Enumerable.Range(1, count).Select(i => new Item { Name = $"item{i:00}" }).ToList();

    public ItemListInput LastInput { get; private set; }

    public string ImportedPath { get; private set; }

    public Task<PagedResultDto<Item>> GetListAsync(ItemListInput input)
    {
        // Recorded before filtering, so LastInput holds exactly what the page sent.
        LastInput = input;
        // Only Filter narrows the list, by substring of Name; Sorting and Predicate are recorded
        // but not applied. The total is counted before paging, so 20 items with skip 16 and take 8
        // return item17 to item20 with a total of 20.
        var found = Items.Where(i => input.Filter is null || i.Name.Contains(input.Filter)).ToList();
        return Task.FromResult(new PagedResultDto<Item>(found.Count, found.Skip(input.SkipCount).Take(input.MaxResultCount).ToList()));
    }

    /// <summary>
    /// Single throws when no item, or more than one, has the Id.
    /// </summary>
    public Task<Item> GetAsync(Guid id) => Task.FromResult(Items.Single(i => i.Id == id));

    /// <summary>
    /// Returns how many items were removed.
    /// </summary>
    public Task<int> DeleteManyAsync(IEnumerable<Guid> ids) => Task.FromResult(Items.RemoveAll(i => ids.Contains(i.Id)));

    public Task DeleteItemAsync(Guid id) => DeleteManyAsync([id]);

    public Task<OptionalResult<Item>> GetUpdateInputAsync(Guid id) => throw new NotSupportedException();

    public async Task<Item> CloneItemAsync(Guid id)
    {
        // The clone gets a new Id from Item's initializer and the source's Name with "-copy"
        // appended.
        var clone = new Item { Name = (await GetAsync(id)).Name + "-copy" };
        Items.Add(clone);
        return clone;
    }

    public async Task CreateManyDataAsync(IEnumerable<Item> items) => Items.AddRange(items);

    public async Task CreateManyItemAsync(IEnumerable<Item> items) => Items.AddRange(items);

    /// <summary>
    /// The file content is just the UTF-8 bytes of fileName.
    /// </summary>
    public async Task<byte[]> DownloadExcelAsync(ItemListInput input, string fileName, bool isDownloadTempate = false) => Encoding.UTF8.GetBytes(fileName);

    public async Task<byte[]> DownloadExcelTemplateAsync() => [1, 2, 3];

    public async Task ImportExcelAsync(string filePath)
    {
        // Records the path and adds one item named "imported".
        ImportedPath = filePath;
        Items.Add(new Item { Name = "imported" });
    }
}

/// <summary>
/// A user's CRUD page on the current base.
/// </summary>
public class ItemsPage : GrudComponentBase<IItemService, Item, Item, Guid, ItemListInput>
{
    public PagedResultDto<Item> Page => Result;

    public RowSelectionStore<Item, Guid> Selection => SelectionStore;

    /// <summary>
    /// Write-only: it sets the base's Keyword, which FillPageDataAsync passes on as Filter.
    /// </summary>
    public string Keywords { set => Keyword = value; }

    public (TableSize, bool) TableStyle => (TableSize, BorderVisibility);

    protected override async Task OnInitializedAsync()
    {
        // Set before base.OnInitializedAsync runs. The breadcrumbs are built only after it
        // returns, and end with SubTitle.
        SubTitle = "条目";
        AutoBreadcrumbEnabled = true;
        CreatePolicyName = "Items.Create";
        DeletePolicyName = "Items.Delete";
        await base.OnInitializedAsync();
        await SetBreadcrumbItemsAsync();
    }

    protected override Task<PagedResultDto<Item>> FillPageDataAsync()
    {
        var (sorting, predicate) = GetJointQuerysorting();
        // PageIndex is 1-based, so page 3 of size 8 skips 16 items.
        return AppService.GetListAsync(new ItemListInput { SkipCount = (PageIndex - 1) * PageSize, MaxResultCount = PageSize, Filter = Keyword, Sorting = sorting, Predicate = predicate });
    }

    public Task Paginate(int page, int size) => PaginationChangedAsync(new PaginationEventArgs(page, size));

    /// <summary>
    /// An Enter key event starts a search, which returns to page one.
    /// </summary>
    public Task Search() => HandleKeyDown(new KeyboardEventArgs { Key = "Enter" });

    public Task DeleteSelected() => DeleteSelectedItemsAsync();

    public Task Reload() => LoadDataAsync(true);

    public Task Change(QueryModel<Item> query) => OnChange(query);

    public Task ShiftDelete(Guid id) => DeleteItemAsync(new MouseEventArgs { ShiftKey = true }, id);

    public Task Clone(Guid id) => CloneItemAsync(id);

    public Task Export() => ExportToExcelAsync("条目");

    public Task DownloadTemplate() => DownloadExcelTemplateAsync("条目");

    public Task Import(UploadInfo info) => ImportFromExcelAsync(info);

    public Task Run(Func<Task> action) => TryCatchAsync(action);

    public List<BreadcrumbModel> Breadcrumbs => BreadcrumbItems;

    /// <summary>
    /// Opens ItemForm in a modal built from the base's default modal options, with input as the
    /// options' MasterData.
    /// </summary>
    public ModalRef<ExpandInputOption<Item>> Dialog(Item input) => BuildDialog<Item, ItemForm>(BuildModalOptions(), input);

    public Task<DrawerRef<ExpandInputOption<Item>>> Drawer(Item input) => BuildDrawer<Item, ItemDrawerForm>(BuildDrawerOptions(), input);
}

/// <summary>
/// A user's page on the older CRUD base.
/// </summary>
public class OldItemsPage : GrudComponentBase<IItemService, Item, Item, Guid, ItemListInput, ItemInput>
{
    protected override async Task OnInitializedAsync()
    {
        // The older base uses these as defaults: SortPredicates until a column is sorted, and
        // FilterPredicates ahead of every column filter.
        SortPredicates = ["Rank asc"];
        FilterPredicates = ["Name != null"];
        await base.OnInitializedAsync();
    }

    protected override Task<PagedResultDto<Item>> FillPageDataAsync()
    {
        var (sorting, predicate) = GetJointQuerysorting();
        // Unlike ItemsPage, no Keyword is passed on.
        return AppService.GetListAsync(new ItemListInput { SkipCount = (PageIndex - 1) * PageSize, MaxResultCount = PageSize, Sorting = sorting, Predicate = predicate });
    }

    public Task Change(QueryModel<Item> query) => OnChange(query);

    public Task Imitate(List<Item> items) => ImitateDataAsync(items, items.Count);

    public Task Imitate(List<ItemInput> inputs) => ImitateDataAsync(inputs, inputs.Count);

    public Task<ItemInput> UpdateInput(Guid id) => GetUpdateDto(id);

    public Task<string> Push(string payload) => PushDataAsync(payload);

    public static string ContainsOr(string keyword) => BuildContainsOrPredicate(keyword, "Name", "Code");
}

/// <summary>
/// A user's detail page.
/// </summary>
public class ItemDetailPage : EditComponentBase<IItemService, Item>
{
    [Parameter]
    public Guid Id { get; set; }

    public Item Item => Result;

    /// <summary>
    /// SubTitle joined with the layout's AppTitle by a hyphen.
    /// </summary>
    public string Title => PageTitle;

    protected override async Task OnInitializedAsync()
    {
        SubTitle = "条目详情";
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Loads by the Id parameter, so GetAsync throws if no item has that Id.
    /// </summary>
    protected override async Task<Item> FillPageDataAsync() => await AppService.GetAsync(Id);
}

/// <summary>
/// A user's form.
/// </summary>
public class ItemForm : CreateUpdateComponentBase<Item>
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        => builder.AddContent(0, "form of " + Options.MasterData.Name);
}

/// <summary>
/// A user's form with extra data, hosted through ExtraFeedbackComponent.
/// </summary>
public class ItemExtraForm : CreateUpdateComponentBase<Item, string>
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        => builder.AddContent(0, $"form of {Options.MasterData.Name} with {ExtraModels.ExtraData1}");
}

/// <summary>
/// A user's drawer form: it submits only a named item.
/// </summary>
public class ItemDrawerForm : ItemForm, IFeedbackDrawerForm
{
    /// <summary>
    /// False for a null or empty Name, which keeps the drawer open.
    /// </summary>
    public async Task<bool> SubmitAsync() => !string.IsNullOrEmpty(Options.MasterData.Name);
}
