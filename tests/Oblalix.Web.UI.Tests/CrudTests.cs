/*
 * Drives two CRUD pages hosted over a test service and checks the service's records, the page's
 * list, the message popups and the JS calls. The first test covers shift-delete, clone, export,
 * template download through saveAsFile, and import of an uploaded file, both successful and
 * failed. The second covers creating records from DTOs and from create inputs, mapping a record to
 * its edit input, and pushing URLs through the named HttpClient "sqd".
 */
using System.Net;
using System.Text;
using Volo.Abp;

namespace Oblalix.Web.UI.Tests;

/// <summary>
/// The CRUD bases' actions, through a user's page and the service it calls.
/// </summary>
public class CrudTests
{
    [Fact]
    public async Task Crud_page_deletes_with_shift_clones_exports_and_imports()
    {
        // Host(3) gives a context and a service seeded with item01 to item03, as the check after
        // the delete shows.
        var (context, service) = PageTests.Host(3);
        using var _ = context;
        // Rendered so that message popups appear in its markup.
        var messages = context.Render<AntContainer>();
        var page = context.Render<ItemsPage>();

        await page.InvokeAsync(() => page.Instance.ShiftDelete(service.Items[0].Id));
        Assert.Equal(["item02", "item03"], service.Items.Select(i => i.Name));

        await page.InvokeAsync(() => page.Instance.Clone(service.Items[0].Id));
        // Cloning item02 appends "item02-copy" to the page's list and shows a success message.
        Assert.Equal("item02-copy", page.Instance.Page.Items[^1].Name);
        messages.WaitForAssertion(() => Assert.Contains("克隆成功", messages.Markup));

        await page.InvokeAsync(() => page.Instance.Export());
        await page.InvokeAsync(() => page.Instance.DownloadTemplate());
        // Checks that saveAsFile was called twice, with the export first and the template second.
        // Each call passes a file name and base64 content.
        var saved = context.JSInterop.VerifyInvoke("saveAsFile", 2);
        Assert.StartsWith("条目导出", (string)saved[0].Arguments[0]);
        // The exported bytes here are the UTF-8 bytes of the file name itself, so the content must
        // equal the base64 of that name.
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)saved[0].Arguments[0])), saved[0].Arguments[1]);
        Assert.Matches("^条目导入模板.+\\.xlsx$", (string)saved[1].Arguments[0]);
        Assert.Equal("AQID", saved[1].Arguments[1]);

        // A real temporary file's path serves as the upload response. The import must hand this
        // path to the service and then delete the file.
        var uploaded = Path.GetTempFileName();
        await page.InvokeAsync(() => page.Instance.Import(new UploadInfo { File = new UploadFileItem { State = UploadState.Success, Response = uploaded } }));
        Assert.Equal(uploaded, service.ImportedPath);
        Assert.False(File.Exists(uploaded));
        Assert.Equal("imported", page.Instance.Page.Items[^1].Name);

        // A failed upload makes Import throw a UserFriendlyException whose message is the upload's
        // response text.
        var failed = await Assert.ThrowsAsync<UserFriendlyException>(() => page.InvokeAsync(() => page.Instance.Import(new UploadInfo { File = new UploadFileItem { State = UploadState.Fail, Response = "文件太大" } })));
        Assert.Equal("文件太大", failed.Message);
    }

    [Fact]
    public async Task Older_crud_page_generates_data_maps_the_edit_input_and_pushes_to_the_search_engine()
    {
        var push = new PushHandler();
        // Routes the named client "sqd" to PushHandler, so the push request stays inside the test.
        var (context, service) = PageTests.Host(1, services: s => s.AddHttpClient("sqd").ConfigurePrimaryHttpMessageHandler(() => push));
        using var _ = context;
        var messages = context.Render<AntContainer>();
        var page = context.Render<OldItemsPage>();

        await page.InvokeAsync(() => page.Instance.Imitate([new Item { Name = "dto" }]));
        await page.InvokeAsync(() => page.Instance.Imitate([new ItemInput { Name = "input" }]));
        // Imitate accepts both DTOs and create inputs, and each call adds its record after the
        // seeded item01.
        Assert.Equal(["item01", "dto", "input"], service.Items.Select(i => i.Name));

        // The edit input must carry the stored record's Id and Name.
        var input = await page.Instance.UpdateInput(service.Items[0].Id);
        Assert.Equal((service.Items[0].Id, "item01"), (input.Id, input.Name));

        // Sends two URL lines. The handler answers a count of 2, and the page also shows that
        // reply as a message.
        var reply = await page.InvokeAsync(() => page.Instance.Push("http://site/a\nhttp://site/b"));
        Assert.Equal("{\"success\":2}", reply);
        Assert.Equal(("/urls", "http://site/a\nhttp://site/b"), (push.Path, push.Body));
        messages.WaitForAssertion(() => Assert.Contains("{\"success\":2}", messages.Markup));
    }

    private class PushHandler : HttpMessageHandler
    {
        public string Path { get; private set; }

        public string Body { get; private set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            (Path, Body) = (request.RequestUri.AbsolutePath, await request.Content.ReadAsStringAsync(cancellationToken));
            // Counts lines by splitting on '\n', so "a\nb" gives 2, while a trailing newline would
            // add an empty third part.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent($"{{\"success\":{Body.Split('\n').Length}}}") };
        }
    }
}
