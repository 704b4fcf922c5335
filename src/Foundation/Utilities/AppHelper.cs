/*
 * Supplies unique identifiers, for example for export file names. Each is a new GUID written as 32
 * hex digits without hyphens, returned as an already completed task.
 */
using Volo.Abp.DependencyInjection;

namespace Oblalix.Web.Foundation.Utilities;

/// <summary>
/// APP助手
/// </summary>
public interface IAppHelper
{
    /// <summary>
    /// 生成唯一编号（用于导出文件名等）
    /// </summary>
    Task<string> CreateUniqueIdAsync();
}

public class AppHelper : IAppHelper, ITransientDependency
{
    public Task<string> CreateUniqueIdAsync() => Task.FromResult(Guid.NewGuid().ToString("N"));
}

/// <summary>
/// Fake数据字典
/// </summary>
public class FakeHelper : ITransientDependency
{
}
