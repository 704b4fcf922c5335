/*
 * Exercises ItemsPage, the detail page, a form and the zen mode button against an in-memory
 * ItemService. Host builds the UITestContext and ItemService pair that the other test classes
 * share as well. Tests drive the pages through their public wrappers. They then check both the
 * page state and what the service received or still holds, covering paging, selection, deletion,
 * permission flags, table style and the keyword predicate.
 */
using Microsoft.AspNetCore.Components.Web;
using Oblalix.Web.Foundation.Services;

namespace Oblalix.Web.UI.Tests;

public class PageTests
{
    /// <summary>
    /// Registers the same ItemService instance as IItemService ahead of the caller's extra
    /// registrations, and returns it so tests can read LastInput or edit Items directly. Settings
    /// become configuration values, and permissions become claims of the test user.
    /// </summary>
    internal static (UITestContext, ItemService) Host(int count, Dictionary<string, string> settings = null, Action<IServiceCollection> services = null, params string[] permissions)
    {
        var service = new ItemService(count);
        return (new UITestContext(settings, s => { s.AddSingleton<IItemService>(service); services?.Invoke(s); }, permissions), service);
    }

    [Fact]
    public async Task List_page_loads_page_one_of_eight_then_pages_through_the_address()
    {
        var (context, _) = Host(20);
        using var _ = context;
        var page = context.Render<ItemsPage>();

        // 20 items at page size 8, so page 1 holds item01 to item08 and page 3 holds only item17
        // to item20.
        Assert.Equal(["item01", "item08"], new[] { page.Instance.Page.Items[0].Name, page.Instance.Page.Items[^1].Name });
        await page.InvokeAsync(() => page.Instance.Paginate(3, 8));

        // Paging writes size and index into the query string of the address.
        Assert.EndsWith("?size=8&index=3", context.Get<NavigationManager>().Uri);
        Assert.Equal(["item17", "item18", "item19", "item20"], page.Instance.Page.Items.Select(i => i.Name));
    }

    [Fact]
    public async Task List_page_steps_back_when_its_page_turns_empty()
    {
        // 17 items leave item17 alone on page 3. Removing it and reloading empties page 3, so the
        // page steps back to page 2, which starts at item09. Removing the first nine leaves 7
        // items, so page 2 is empty as well and the page steps back to page 1, which now starts at
        // item10.
        var (context, service) = Host(17);
        using var _ = context;
        var page = context.Render<ItemsPage>();
        await page.InvokeAsync(() => page.Instance.Paginate(3, 8));

        service.Items.RemoveAt(16);
        await page.InvokeAsync(() => page.Instance.Reload());

        Assert.Equal("item09", page.Instance.Page.Items[0].Name);

        service.Items.RemoveRange(0, 9);
        await page.InvokeAsync(() => page.Instance.Reload());

        Assert.Equal("item10", page.Instance.Page.Items[0].Name);
    }

    [Fact]
    public async Task Selection_stays_across_pages_and_a_search_resets_it_to_page_one()
    {
        var (context, _) = Host(20);
        using var _ = context;
        var page = context.Render<ItemsPage>();
        // Rows stay selected after moving to page 2, so one row from each page adds up to two.
        page.Instance.Selection.Add(page.Instance.Page.Items[0]);
        await page.InvokeAsync(() => page.Instance.Paginate(2, 8));
        page.Instance.Selection.Add(page.Instance.Page.Items[0]);
        Assert.Equal(2, page.Instance.Selection.Count);

        // Keywords becomes the Filter that ItemService matches by Name substring, so "item1"
        // matches item10 to item19. The search returns to page one and empties Selection.
        page.Instance.Keywords = "item1";
        await page.InvokeAsync(() => page.Instance.Search());

        Assert.Equal(0, page.Instance.Selection.Count);
        Assert.Equal(["item10", "item11"], page.Instance.Page.Items.Take(2).Select(i => i.Name));
    }

    [Fact]
    public async Task Crud_page_deletes_the_selected_rows_of_every_page()
    {
        var (context, service) = Host(20);
        using var _ = context;
        var page = context.Render<ItemsPage>();
        // item01 and item02 from page 1 and item09 from page 2 are selected. DeleteSelected
        // removes all three, leaving 17 items, and clears Selection.
        page.Instance.Selection.AddRange(page.Instance.Page.Items.Take(2));
        await page.InvokeAsync(() => page.Instance.Paginate(2, 8));
        page.Instance.Selection.Add(page.Instance.Page.Items[0]);

        await page.InvokeAsync(() => page.Instance.DeleteSelected());

        Assert.Equal(17, service.Items.Count);
        Assert.DoesNotContain(service.Items, i => i.Name is "item01" or "item02" or "item09");
        Assert.Equal(0, page.Instance.Selection.Count);
    }

    [Theory]
    [InlineData("false", new[] { "Items.Create" }, true, false)]
    [InlineData("true", new string[0], true, true)]
    public void Permission_flags_come_from_the_policies_unless_all_is_allowed(string allowAll, string[] permissions, bool create, bool delete)
    {
        // With AllowAnonymousAll false, only the granted Items.Create counts, so create is true
        // and delete is false. With it true, both flags are true even with no permissions.
        var (context, _) = Host(1, new() { ["AllowAnonymousAll"] = allowAll }, permissions: permissions);
        using var _ = context;

        var page = context.Render<ItemsPage>();

        Assert.Equal((create, delete), (page.Instance.HasCreatePermission, page.Instance.HasDeletePermission));
    }

    [Fact]
    public void List_page_takes_its_table_style_from_the_settings()
    {
        // These configuration keys set the table size and the bordered flag that the page exposes.
        var (context, _) = Host(1, new() { ["Settings:App.TableStyle.TableSize"] = "Small", ["Settings:App.TableStyle.Bordered"] = "false" });
        using var _ = context;

        var page = context.Render<ItemsPage>();

        Assert.Equal((TableSize.Small, false), page.Instance.TableStyle);
    }

    [Fact]
    public void Older_crud_page_builds_a_quoted_keyword_predicate()
    {
        // Each field gets a Contains clause with the keyword's quote escaped. The clauses are
        // joined by "or" and wrapped in parentheses.
        Assert.Equal("(Name.Contains(\"a\\\"b\") or Code.Contains(\"a\\\"b\"))", OldItemsPage.ContainsOr("a\"b"));
    }

    [Fact]
    public void Detail_page_loads_its_item_and_titles_the_page()
    {
        var (context, service) = Host(3);
        using var _ = context;
        context.Get<LayoutStateService>().AppTitle = "应用";

        // Uses the Id of the second item, so the page loads item02 through GetAsync. Its title is
        // SubTitle, a hyphen, then AppTitle.
        var page = context.Render<ItemDetailPage>(p => p.Add(d => d.Id, service.Items[1].Id));

        Assert.Equal("item02", page.Instance.Item.Name);
        Assert.Equal("条目详情-应用", page.Instance.Title);
    }

    [Fact]
    public void Form_requires_its_options()
    {
        using var context = new UITestContext();

        // The form base rejects a render without Options with InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => context.Render<ItemForm>());
        Assert.NotNull(context.Render<ItemForm>(p => p.Add(f => f.Options, new ExpandInputOption<Item> { MasterData = new Item() })));
    }

    [Fact]
    public void Zen_mode_button_toggles_the_layout_state()
    {
        using var context = new UITestContext();
        var button = context.Render<ZenModeButton>();

        button.Find("button").Click();

        // One click sets IsZenMode on the LayoutStateService that the context shares.
        Assert.True(context.Get<LayoutStateService>().IsZenMode);
    }
}
