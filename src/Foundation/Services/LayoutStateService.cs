/*
 * Holds the app title and the zen-mode flag for one scope. Only setting the flag raises OnChange,
 * even when the value is unchanged.
 */
using Volo.Abp.DependencyInjection;

namespace Oblalix.Web.Foundation.Services;

/// <summary>
/// 布局状态服务：应用标题与禅模式，状态变化时通知订阅的组件重绘
/// </summary>
public class LayoutStateService : IScopedDependency
{
    private bool _isZenMode;

    public event Action OnChange;

    public string AppTitle { get; set; }

    public bool IsZenMode
    {
        get => _isZenMode;
        set
        {
            _isZenMode = value;
            OnChange?.Invoke();
        }
    }
}
