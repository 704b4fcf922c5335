/*
 * Supplies the colour for a tag whose markup uses it as the text colour, and mixed at 12% with
 * transparent as the background.
 */
using Microsoft.AspNetCore.Components;

namespace Oblalix.Web.UI;

/// <summary>
/// 通过简易标签
/// <para>
/// 用于在表格中显示提供选择状态的枚举类，如是否、激活状态等<br/>
/// 此组件的颜色主要采用微软风格
/// </para>
/// </summary>
public partial class PlainTag : ComponentBase
{
    /// <summary>
    /// 状态色
    /// </summary>
    [Parameter]
    public string Color { get; set; }

    /// <summary>
    /// 标签内容
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    
    /// <summary>
    /// 预设色值表（使用者可读友好颜色名，避免 hex）
    /// </summary>
    private static readonly Dictionary<string, string> _presetColors = new(StringComparer.OrdinalIgnoreCase)
    {
        ["green"] = "#16a34a",
        ["blue"] = "#2563eb",
        ["red"] = "#dc2626",
        ["orange"] = "#d97706",
        ["purple"] = "#7c3aed",
        ["cyan"] = "#0891b2",
        ["magenta"] = "#c026d3",
        ["gold"] = "#b45309",
        ["geekblue"] = "#4338ca",
        ["lime"] = "#4d7c0f",
        ["volcano"] = "#ea580c",
        ["default"] = "#4e5969"
    };
    
    /// <summary>
    /// Looks up Color case-insensitively in the preset table, so "Green" gives #16a34a; any other
    /// value, such as a hex code, passes through unchanged, and a null Color falls back to the same
    /// value as the "default" preset.
    /// </summary>
    private string ResolveColor => _presetColors.TryGetValue(Color ?? string.Empty, out var v) ? v : Color ?? "#4e5969";

}
