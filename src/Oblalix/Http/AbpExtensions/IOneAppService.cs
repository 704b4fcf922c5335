namespace Oblalix.Http.AbpExtensions;

/// <summary>
/// 增删改查、Excel 导入导出的通用应用服务
/// </summary>
public interface IOneAppService<TGetOutputDto, TGetListOutputDto, TKey, TGetListInput, TCreateInput, TUpdateInput> : IApplicationService
{
    Task<TGetOutputDto> GetAsync(TKey id);

    Task<OptionalResult<TUpdateInput>> GetUpdateInputAsync(TKey id);

    Task DeleteItemAsync(TKey id);

    /// <returns>删除的记录数</returns>
    Task<int> DeleteManyAsync(IEnumerable<TKey> ids);

    Task<TGetOutputDto> CloneItemAsync(TKey id);

    Task CreateManyDataAsync(IEnumerable<TGetOutputDto> items);

    Task CreateManyItemAsync(IEnumerable<TCreateInput> items);

    /// <summary>
    /// 导出查询结果为 xlsx；isDownloadTempate 为 true 时只导出表头（导入模板）
    /// </summary>
    Task<byte[]> DownloadExcelAsync(TGetListInput input, string fileName, bool isDownloadTempate = false);

    Task<byte[]> DownloadExcelTemplateAsync();

    /// <summary>
    /// 导入已上传的 xlsx 文件
    /// </summary>
    Task ImportExcelAsync(string filePath);
}

/// <summary>
/// 关键字查询输入：Filter 为关键字，Predicate 为动态 LINQ 条件
/// </summary>
public interface IKeywordLookupInput
{
    string Filter { get; set; }

    string Predicate { get; set; }
}

/// <summary>
/// 可能没有值的结果
/// </summary>
public class OptionalResult<T>
{
    public T Value { get; set; }
}
