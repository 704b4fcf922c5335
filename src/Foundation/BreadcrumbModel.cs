/*
 * Holds one breadcrumb entry: required text, plus an optional link and icon that default to null.
 */
namespace Oblalix.Web.Foundation;

public class BreadcrumbModel
{
    public BreadcrumbModel(string text, string? url = null, object? icon = null)
    {
        Text = text;
        Url = url;
        Icon = icon;
    }
    public string Text { get; set; }

    public string? Url { get; set; }

    public object? Icon { get; set; }

}
