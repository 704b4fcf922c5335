/*
 * Renders components in a test context, clicks them or calls their callbacks directly, and then
 * checks the markup and the values the callbacks record. One test places the layout pieces in a
 * single fragment. Another drives the export, import and combined buttons through their popover
 * content. The last uploads an avatar, renders it again with the raised URL, and removes it
 * through a confirm dialog.
 */
using Microsoft.AspNetCore.Components.Web;

namespace Oblalix.Web.UI.Tests;

/// <summary>
/// What the layout pieces, the import/export buttons and the avatar render and raise.
/// </summary>
public class ComponentTests
{
    [Fact]
    public void Layout_pieces_render_their_parameters()
    {
        using var context = new UITestContext();
        // Gives every call of this Ant Design interop an empty DomRect, whatever its arguments, so
        // that components which measure elements while rendering get a result.
        context.JSInterop.Setup<AntDesign.JsInterop.DomRect>("AntDesign.interop.domInfoHelper.getBoundingClientRect", _ => true).SetResult(new());
        var reloaded = 0;
        var pageSize = "";

        // All the pieces render in one fragment, so the HeadOutlet can write the title and meta
        // tags that TitleDescription supplies.
        var page = context.Render(b =>
        {
            b.OpenComponent<HeadOutlet>(0);
            b.CloseComponent();
            b.OpenComponent<TitleDescription>(1);
            b.AddComponentParameter(2, "Title", "条目-应用");
            b.AddComponentParameter(3, "Description", "条目列表");
            b.AddComponentParameter(4, "NoIndex", (bool?)true);
            b.CloseComponent();
            b.OpenComponent<BreadcrumbComponent>(5);
            b.AddComponentParameter(6, "BreadcrumbItems", new List<BreadcrumbModel> { new("首页", "/", "home"), new("条目") });
            b.CloseComponent();
            b.OpenComponent<PageTotalCount>(7);
            b.AddComponentParameter(8, "Total", 128L);
            b.AddComponentParameter(9, "PageSize", 20);
            b.AddComponentParameter(10, "PageSizeItems", new[] { 10, 20 });
            b.AddComponentParameter(14, "OnPageSize", (Action<string>)(size => pageSize = size));
            b.CloseComponent();
            b.OpenComponent<LoadErrorPanel>(11);
            b.AddComponentParameter(12, "Message", "加载失败");
            b.AddComponentParameter(13, "OnReload", EventCallback.Factory.Create(this, () => reloaded++));
            b.CloseComponent();
        });
        // Clicking reload must call OnReload exactly once, as the check that reloaded equals 1
        // confirms.
        page.Find(".load-error-panel button").Click();
        // Choosing the option labelled 10 passes the size to OnPageSize as the string "10", not as
        // a number.
        page.Find(".table-total .ant-select-item-option[aria-label='10']").Click();

        Assert.Equal("条目-应用", page.Find("title").TextContent);
        Assert.NotNull(page.Find("meta[name=description][content=条目列表]"));
        // NoIndex set to true must produce a robots meta tag with the value noindex.
        Assert.NotNull(page.Find("meta[name=robots][content=noindex]"));
        // The crumb built with a URL renders a link to "/". The crumb built from a title alone has
        // no anchor, so its href reads as null.
        Assert.Equal([("首页", "/"), ("条目", null)], page.FindAll(".ant-breadcrumb-link").Select(l => (l.TextContent.Trim(), l.QuerySelector("a")?.GetAttribute("href"))));
        // The total of 128 appears inside the Chinese summary text of the page-size control.
        Assert.Contains("共 128 条记录，每页显示", page.Find(".table-total").TextContent);
        Assert.Equal("10", pageSize);
        Assert.Contains("加载失败", page.Find(".load-error-panel").TextContent);
        Assert.Equal(1, reloaded);
    }

    [Fact]
    public async Task Import_and_export_buttons_upload_to_the_gateway_and_raise_their_callbacks()
    {
        // The upload action checked below is this gateway base followed by
        // api/media-service/file/upload.
        using var context = new UITestContext(new() { ["App:GatewayUrl"] = "http://gateway/" });
        var (exported, templates, imported) = (0, 0, (UploadInfo)null);

        context.Render<ExportComponent>(p => p.Add(e => e.OnExportItems, () => exported++)).Find("button").Click();
        var import = context.Render<ImportComponent>(p => p
            .Add(i => i.OnDownloadExcelTemplate, () => templates++).Add(i => i.OnImportItems, info => imported = info));
        // Renders the popover's ContentTemplate directly to reach the template button and the
        // Upload inside it.
        var popover = context.Render(import.FindComponent<Popover>().Instance.ContentTemplate);
        // This button raises OnDownloadExcelTemplate, which makes templates equal 1. The export
        // click above made exported equal 1.
        popover.Find("button").Click();
        var upload = popover.FindComponent<Upload>().Instance;
        var uploaded = new UploadInfo();
        // Calls the Upload's completion callback directly instead of uploading a file. The import
        // component must pass this same object on to OnImportItems.
        await popover.InvokeAsync(() => upload.OnSingleCompleted.InvokeAsync(uploaded));

        Assert.Equal(("http://gateway/api/media-service/file/upload", "files"), (upload.Action, upload.Name));
        Assert.Equal((1, 1), (exported, templates));
        Assert.Same(uploaded, imported);
        // Renders the combined component with and without import permission. The popover should
        // hold one Upload with permission and none without it.
        foreach (var permitted in new[] { true, false })
        {
            var both = context.Render<ImportExportComponent>(p => p.Add(c => c.HasExcelImportPermission, permitted));
            Assert.Equal(permitted ? 1 : 0, context.Render(both.FindComponent<Popover>().Instance.ContentTemplate).FindComponents<Upload>().Count);
        }
    }

    [Fact]
    public async Task Avatar_raises_the_uploaded_url_shows_it_and_raises_null_after_the_remove_confirm()
    {
        using var context = new UITestContext(new() { ["App:GatewayUrl"] = "http://gateway/" });
        // The confirm modal renders inside AntContainer, so its button is found in the container's
        // markup and not in the avatar's.
        var container = context.Render<AntContainer>();
        var raised = new List<string>();
        var avatar = context.Render<AvatarUploader>(p => p.Add(a => a.AvatarUrlChanged, url => raised.Add(url)));

        // The response has the JSON-array shape of the avatar upload reply. The component should
        // raise its url, "/files/a.png".
        var reply = new UploadInfo { File = new UploadFileItem { Response = "[{\"url\": \"/files/a.png\"}]" } };
        await avatar.InvokeAsync(() => avatar.FindComponent<Upload>().Instance.OnSingleCompleted.InvokeAsync(reply));
        avatar.Render(p => p.Add(a => a.AvatarUrl, raised[0]));
        Assert.Equal("http://gateway/files/a.png", avatar.Find("img").GetAttribute("src"));

        avatar.Find(".avatar-uploader-overlay").Click();
        // Confirming with the danger button removes the avatar, which should raise
        // AvatarUrlChanged with null.
        container.WaitForElement(".ant-modal-confirm-btns .ant-btn-dangerous").Click();

        // Retries the check until it holds or times out, because the null from the confirm may
        // arrive after the click returns.
        avatar.WaitForAssertion(() => Assert.Equal(["/files/a.png", null], raised));
    }
}
