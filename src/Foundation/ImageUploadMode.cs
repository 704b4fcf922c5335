/*
 * Picks the image upload display mode, either default (0) or card (1).
 */
namespace Oblalix.Web.Foundation;

public enum ImageUploadMode
{
    Default = 0,
    Card = 1,
}
