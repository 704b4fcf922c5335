namespace Oblalix.Web.UI;
/// <summary>
/// 展示模式
/// </summary>
public enum ImageUploadMode
{
    /// <summary>
    /// 默认
    /// </summary>
    Default,
    /// <summary>
    /// 卡片
    /// </summary>
    Card
}
