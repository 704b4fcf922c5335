/*
 * Selects which sides of a Padding wrapper get spacing; LoadErrorPanel uses All.
 */
namespace Oblalix.Web.UI;
/// <summary>
/// 四边边距模式
/// </summary>
public enum PaddingType
{
    All,
    AllSeven,
    None,
    Horizontal,
    Vertical,
    NoBottom,
    NoTop,
    NoLeft,
    NoRight,
}
