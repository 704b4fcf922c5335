using System.ComponentModel.DataAnnotations;
using System.Linq.Dynamic.Core;
using MiniExcelLibs;
using Oblalix.Http.AbpExtensions;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Validation;

namespace Oblalix.Web.UI.Example.Services;

public class ProductDto : IEntityDto<Guid>
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public int Quantity { get; set; }

    public bool IsActive { get; set; }
}

public class ProductListInput : IPagedAndSortedResultRequest, IKeywordLookupInput
{
    public int MaxResultCount { get; set; } = 10;

    public int SkipCount { get; set; }

    public string Sorting { get; set; }

    public string Filter { get; set; }

    public string Predicate { get; set; }
}

public interface IProductAppService : IOneAppService<ProductDto, ProductDto, Guid, ProductListInput, ProductDto, ProductDto>
{
    Task<PagedResultDto<ProductDto>> GetListAsync(ProductListInput input);

    Task<ProductDto> CreateAsync(ProductDto input);

    Task<ProductDto> UpdateAsync(ProductDto input);
}

/// <summary>
/// The sample app service: keeps the products in memory, and reads and writes real .xlsx files.
/// </summary>
public class ProductAppService : IProductAppService, ISingletonDependency
{
    private readonly List<ProductDto> _products = Enumerable.Range(1, 20)
        .Select(i => new ProductDto { Id = Guid.NewGuid(), Name = $"产品{i:00}", Quantity = i * 3 % 17, IsActive = i % 2 == 0 })
        .ToList();

    public Task<PagedResultDto<ProductDto>> GetListAsync(ProductListInput input)
    {
        lock (_products)
        {
            var query = Query(input);
            var items = query.Skip(input.SkipCount).Take(input.MaxResultCount).Select(Copy).ToList();
            return Task.FromResult(new PagedResultDto<ProductDto>(query.Count(), items));
        }
    }

    public Task<ProductDto> GetAsync(Guid id) => Task.FromResult(Copy(Find(id)));

    public Task<OptionalResult<ProductDto>> GetUpdateInputAsync(Guid id)
        => Task.FromResult(new OptionalResult<ProductDto> { Value = Copy(Find(id)) });

    public Task<ProductDto> CreateAsync(ProductDto input)
    {
        Validate(input);
        var product = Copy(input);
        product.Id = Guid.NewGuid();
        lock (_products) _products.Add(product);
        return Task.FromResult(Copy(product));
    }

    public Task<ProductDto> UpdateAsync(ProductDto input)
    {
        Validate(input);
        var product = Find(input.Id);
        product.Name = input.Name;
        product.Quantity = input.Quantity;
        product.IsActive = input.IsActive;
        return Task.FromResult(Copy(product));
    }

    public Task DeleteItemAsync(Guid id)
    {
        lock (_products) _products.Remove(Find(id));
        return Task.CompletedTask;
    }

    public Task<int> DeleteManyAsync(IEnumerable<Guid> ids)
    {
        var set = ids.ToHashSet();
        lock (_products) return Task.FromResult(_products.RemoveAll(p => set.Contains(p.Id)));
    }

    public Task<ProductDto> CloneItemAsync(Guid id)
    {
        var clone = Copy(Find(id));
        clone.Id = Guid.NewGuid();
        lock (_products) _products.Add(clone);
        return Task.FromResult(Copy(clone));
    }

    public Task CreateManyDataAsync(IEnumerable<ProductDto> items) => CreateManyItemAsync(items);

    public async Task CreateManyItemAsync(IEnumerable<ProductDto> items)
    {
        foreach (var item in items)
        {
            await CreateAsync(item);
        }
    }

    public async Task<byte[]> DownloadExcelAsync(ProductListInput input, string fileName, bool isDownloadTempate = false)
    {
        List<ProductDto> rows;
        lock (_products) rows = isDownloadTempate ? [] : Query(input).Take(input.MaxResultCount).Select(Copy).ToList();
        using var stream = new MemoryStream();
        await stream.SaveAsAsync(rows.Select(r => new ProductRow { Name = r.Name, Quantity = r.Quantity, IsActive = r.IsActive }));
        return stream.ToArray();
    }

    public Task<byte[]> DownloadExcelTemplateAsync() => DownloadExcelAsync(new ProductListInput(), "template.xlsx", true);

    public async Task ImportExcelAsync(string filePath)
    {
        var rows = MiniExcel.Query<ProductRow>(filePath).ToList();
        await CreateManyItemAsync(rows.Select(r => new ProductDto { Name = r.Name, Quantity = r.Quantity, IsActive = r.IsActive }));
    }

    private IQueryable<ProductDto> Query(IKeywordLookupInput input)
    {
        var query = _products.AsQueryable();
        if (!string.IsNullOrWhiteSpace(input.Filter))
        {
            query = query.Where(p => p.Name.Contains(input.Filter));
        }
        if (!string.IsNullOrWhiteSpace(input.Predicate))
        {
            query = query.Where(input.Predicate);
        }
        var sorting = (input as IPagedAndSortedResultRequest)?.Sorting;
        return string.IsNullOrWhiteSpace(sorting) ? query.OrderBy(p => p.Name) : query.OrderBy(sorting);
    }

    private ProductDto Find(Guid id)
    {
        lock (_products) return _products.FirstOrDefault(p => p.Id == id) ?? throw new UserFriendlyException("记录不存在");
    }

    private static void Validate(ProductDto input)
    {
        if (string.IsNullOrWhiteSpace(input.Name))
        {
            throw new AbpValidationException("输入无效", [new ValidationResult("名称不能为空", [nameof(ProductDto.Name)])]);
        }
    }

    private static ProductDto Copy(ProductDto p) => new() { Id = p.Id, Name = p.Name, Quantity = p.Quantity, IsActive = p.IsActive };

    /// <summary>
    /// One row of the .xlsx file: the columns a user edits.
    /// </summary>
    public class ProductRow
    {
        public string Name { get; set; }

        public int Quantity { get; set; }

        public bool IsActive { get; set; }
    }
}
