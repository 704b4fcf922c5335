using Microsoft.AspNetCore.Components.Web;
using Oblalix.Http.AbpExtensions;
using Oblalix.Web.AntUI;
using Volo.Abp.Application.Dtos;

namespace Oblalix.Web.UI.Tests;

public class Item : IEntityDto<Guid>
{
    public Guid Id { get; set; } = Guid.NewGuid();

    public string Name { get; set; }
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
    public List<Item> Items { get; } = Enumerable.Range(1, count).Select(i => new Item { Name = $"item{i:00}" }).ToList();

    public Task<PagedResultDto<Item>> GetListAsync(ItemListInput input)
    {
        var found = Items.Where(i => input.Filter is null || i.Name.Contains(input.Filter)).ToList();
        return Task.FromResult(new PagedResultDto<Item>(found.Count, found.Skip(input.SkipCount).Take(input.MaxResultCount).ToList()));
    }

    public Task<Item> GetAsync(Guid id) => Task.FromResult(Items.Single(i => i.Id == id));

    public Task<int> DeleteManyAsync(IEnumerable<Guid> ids) => Task.FromResult(Items.RemoveAll(i => ids.Contains(i.Id)));

    public Task DeleteItemAsync(Guid id) => DeleteManyAsync([id]);

    public Task<OptionalResult<Item>> GetUpdateInputAsync(Guid id) => throw new NotSupportedException();

    public Task<Item> CloneItemAsync(Guid id) => throw new NotSupportedException();

    public Task CreateManyDataAsync(IEnumerable<Item> items) => throw new NotSupportedException();

    public Task CreateManyItemAsync(IEnumerable<Item> items) => throw new NotSupportedException();

    public Task<byte[]> DownloadExcelAsync(ItemListInput input, string fileName, bool isDownloadTempate = false) => throw new NotSupportedException();

    public Task<byte[]> DownloadExcelTemplateAsync() => throw new NotSupportedException();

    public Task ImportExcelAsync(string filePath) => throw new NotSupportedException();
}

/// <summary>
/// A user's CRUD page on the current base.
/// </summary>
public class ItemsPage : GrudComponentBase<IItemService, Item, Item, Guid, ItemListInput>
{
    public PagedResultDto<Item> Page => Result;

    public RowSelectionStore<Item, Guid> Selection => SelectionStore;

    public string Keywords { set => Keyword = value; }

    public (TableSize, bool) TableStyle => (TableSize, BorderVisibility);

    protected override async Task OnInitializedAsync()
    {
        SubTitle = "条目";
        CreatePolicyName = "Items.Create";
        DeletePolicyName = "Items.Delete";
        await base.OnInitializedAsync();
    }

    protected override Task<PagedResultDto<Item>> FillPageDataAsync()
        => AppService.GetListAsync(new ItemListInput { SkipCount = (PageIndex - 1) * PageSize, MaxResultCount = PageSize, Filter = Keyword });

    public Task Paginate(int page, int size) => PaginationChangedAsync(new PaginationEventArgs(page, size));

    public Task Search() => HandleKeyDown(new KeyboardEventArgs { Key = "Enter" });

    public Task DeleteSelected() => DeleteSelectedItemsAsync();

    public Task Reload() => LoadDataAsync(true);

    public static string KeywordPredicate(string keyword) => OldItemsPage.ContainsOr(keyword);
}

/// <summary>
/// A user's page on the older CRUD base.
/// </summary>
public class OldItemsPage : GrudComponentBase<IItemService, Item, Item, Guid, ItemListInput, Item>
{
    protected override Task<PagedResultDto<Item>> FillPageDataAsync() => throw new NotSupportedException();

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

    public string Title => PageTitle;

    protected override async Task OnInitializedAsync()
    {
        SubTitle = "条目详情";
        await base.OnInitializedAsync();
    }

    protected override async Task<Item> FillPageDataAsync() => await AppService.GetAsync(Id);
}

/// <summary>
/// A user's form.
/// </summary>
public class ItemForm : CreateUpdateComponentBase<Item>
{
}
