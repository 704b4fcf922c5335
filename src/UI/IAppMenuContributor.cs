namespace Oblalix.Web.UI;

/// <summary>
/// 菜单贡献器接口
/// <para>
/// 上级模块（如 Business）实现此接口后，
/// 通过 DI 注册到 IOC 容器，FrameworkMenuConfigurator 会自动调用执行
/// </para>
/// </summary>
public interface IAppMenuContributor
{
    /// <summary>
    /// 执行贡献菜单的操作
    /// </summary>
    /// <param name="menus">当前菜单列表</param>
    Task ContributeAsync(ICollection<MenuInfoModel> menus);
}
