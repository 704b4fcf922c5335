/*
 * Renders the permission view with a comma-separated list of two permissions. The child text
 * appears for a user who holds both permissions and not for a user who holds only one.
 */
using Oblalix.Webpages.Authorize;

namespace Oblalix.Web.UI.Tests;

public class AuthorizeTests
{
    [Theory]
    [InlineData(new[] { "Books.Edit", "Books.Delete" }, true)]
    [InlineData(new[] { "Books.Edit" }, false)]
    public void Permission_view_shows_its_content_only_to_a_user_with_every_listed_permission(string[] userPermissions, bool shown)
    {
        using var context = new UITestContext(null, null, userPermissions);

        var view = context.Render<Permission_AuthorizeView>(p => p
            .Add(v => v.Permissions, "Books.Edit,Books.Delete")
            .Add(v => v.ChildContent, (RenderFragment<Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)(_ => b => b.AddContent(0, "secret"))));

        Assert.Equal(shown, view.Markup.Contains("secret"));
    }
}
