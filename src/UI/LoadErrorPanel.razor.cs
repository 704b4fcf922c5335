/*
 * Holds the parameters for the error panel. The markup renders nothing while Message is null,
 * empty or whitespace. It wraps the panel in the card layout when Card is true, and shows the
 * reload button only when OnReload has a delegate bound.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Oblalix.Web.UI;

/// <summary>
/// 错误居中加载提示组件。
/// <para>
/// 统一封装页面数据加载失败时的展示：将错误消息以居中方式呈现，
/// 可选提供"重新加载"按钮，Card 模式下包裹在 <c>WhiteBackground</c> + <c>Padding</c> 中。
/// 各页面通过 <c>@if (!string.IsNullOrWhiteSpace(_loadError)) { &lt;LoadErrorPanel .../&gt; }</c> 使用。
/// </para>
/// </summary>
public partial class LoadErrorPanel
{
    /// <summary>
    /// 错误消息文本。为空时不渲染（由调用方通过 if 判断控制）。
    /// </summary>
    [Parameter]
    public string Message { get; set; }
    
    /// <summary>
    /// Caption of the reload button; it is not shown when no OnReload handler is bound.
    /// </summary>
    [Parameter]
    public string ReloadText { get; set; } = "重新加载";

    /// <summary>
    /// 重新加载回调。仅当此参数非空时显示"重新加载"按钮。
    /// </summary>
    [Parameter]
    public EventCallback OnReload { get; set; }

    /// <summary>
    /// 是否包裹在 <c>WhiteBackground</c> + <c>Padding</c> 模式中。
    /// 管理页面（白底卡片内）传 <c>true</c>（默认）；菜单树递归节点内传 <c>false</c>。
    /// 对应 category-manage 的 Panel 模式 和 area-manage 的纯文本模式。
    /// </summary>
    [Parameter]
    public bool Card { get; set; } = true;
}
