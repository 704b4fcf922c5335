using System.ComponentModel;

namespace Oblalix.Web.UI;

/// <summary>
/// 左侧 Grid 选择称按钮文字上方的小图标
/// </summary>
public enum RelatedPageGlyph
{
    /// <summary>用户</summary>
    [Description("Users")]
    Users,

    /// <summary>组织机构</summary>
    [Description("Organization")]
    Organization,

    /// <summary>监控</summary>
    [Description("Monitor")]
    Monitor,

    /// <summary>密钥</summary>
    [Description("Key")]
    Key,

    /// <summary>建筑</summary>
    [Description("Building")]
    Building,

    /// <summary>盾牌</summary>
    [Description("Shield")]
    Shield
}
