namespace Oblalix.Web.UI;

/// <summary>
/// 「是/否」选择器模式
/// <para>
/// Select：Select 下拉选择， Radio：Radio 单选按钮组
/// </para>
/// </summary>
public enum YesNoPickerMode
{
    /// <summary>
    /// 下拉选择模式
    /// </summary>
    Select = 0,
    /// <summary>
    /// 单选按钮组模式
    /// </summary>
    Radio = 1
}
