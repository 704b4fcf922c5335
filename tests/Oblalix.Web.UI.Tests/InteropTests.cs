/*
 * Renders each interop component with bUnit's JSInterop standing in for its script module, and
 * checks traffic in both directions. It checks the calls the component makes into the module, and
 * what the component does when its .NET callback is invoked directly. Each editor test also
 * renders the Foundation variant in the same context, so that module's invocation lists collect
 * calls from both components. The copy button test mocks a single copyClipboard call and reads the
 * message the button shows.
 */
namespace Oblalix.Web.UI.Tests;

/// <summary>
/// The browser scripts each component calls, and the .NET callback the script calls back.
/// </summary>
public class InteropTests
{
    /// <summary>
    /// Path prefix of the static web assets that each module is imported from. Each test appends a
    /// folder and script name to it.
    /// </summary>
    private const string ContentRoot = "./_content/Oblalix.Web.UI/Components/";

    [Fact]
    public async Task Keyboard_shortcut_registers_its_keys_and_raises_OnTrigger()
    {
        using var context = new UITestContext();
        var module = context.JSInterop.SetupModule(ContentRoot + "Interop/KeyboardShortcut.razor.js");
        var triggered = 0;

        var shortcut = context.Render<Oblalix.Web.UI.KeyboardShortcut>(p => p
            .Add(s => s.Key, "k").Add(s => s.Ctrl, true).Add(s => s.OnTrigger, () => triggered++));
        // The Foundation shortcut shares the module mock, which is why register is verified twice,
        // once per component.
        var older = context.Render<Oblalix.Web.Foundation.KeyboardShortcut>();
        // Calling OnKeyTriggered directly plays the script's callback and must raise OnTrigger
        // exactly once.
        await shortcut.InvokeAsync(() => shortcut.Instance.OnKeyTriggered());

        Assert.Equal(2, module.VerifyInvoke("register", 2).Count);
        // The first register call comes from the UI shortcut, and the text of its second argument
        // carries the key and Ctrl flag.
        Assert.Contains("key = k, ctrl = True", module.Invocations["register"][0].Arguments[1].ToString());
        Assert.Equal(1, triggered);
    }

    [Fact]
    public async Task Markdown_editor_starts_with_its_value_and_binds_each_edit_back()
    {
        using var context = new UITestContext();
        var module = context.JSInterop.SetupModule(ContentRoot + "Editors/MarkdownEditor.razor.js");
        var bound = "# title";

        var editor = context.Render<Oblalix.Web.UI.MarkdownEditor>(p => p
            .Add(e => e.Value, bound).Add(e => e.ValueChanged, value => bound = value));
        var older = context.Render<Oblalix.Web.Foundation.MarkdownEditor>();
        await editor.InvokeAsync(() => editor.Instance.OnContentChanged("# edited"));

        // Argument index 2 of the first initialize call is the starting text. The older editor's
        // initialize makes the count two.
        Assert.Equal("# title", module.VerifyInvoke("initialize", 2)[0].Arguments[2]);
        Assert.Equal("# edited", bound);

        // Re-rendering with the value the editor itself reported must not push that value back to
        // the script. Only a differing value, here the original title, triggers setValue. The
        // older editor's new value follows it, and setValue's argument 1 holds the text.
        editor.Render(p => p.Add(e => e.Value, "# edited"));
        module.VerifyNotInvoke("setValue");
        editor.Render(p => p.Add(e => e.Value, "# title"));
        older.Render(p => p.Add(e => e.Value, "# loaded"));
        Assert.Equal(["# title", "# loaded"], module.Invocations["setValue"].Select(i => i.Arguments[1]));
    }

    [Fact]
    public async Task Rich_text_editor_starts_with_its_html_and_binds_each_edit_back()
    {
        using var context = new UITestContext();
        var module = context.JSInterop.SetupModule(ContentRoot + "Editors/RichTextEditor.razor.js");
        var bound = "<p>a</p>";

        var editor = context.Render<Oblalix.Web.UI.RichTextEditor>(p => p
            .Add(e => e.Value, bound).Add(e => e.ValueChanged, value => bound = value));
        var older = context.Render<Oblalix.Web.Foundation.RichTextEditor>();
        await editor.InvokeAsync(() => editor.Instance.OnContentChanged("<p>b</p>"));

        // Same checks as the markdown editor, applied to HTML values.
        Assert.Equal("<p>a</p>", module.VerifyInvoke("initialize", 2)[0].Arguments[2]);
        Assert.Equal("<p>b</p>", bound);

        editor.Render(p => p.Add(e => e.Value, "<p>b</p>"));
        module.VerifyNotInvoke("setValue");
        editor.Render(p => p.Add(e => e.Value, "<p>a</p>"));
        older.Render(p => p.Add(e => e.Value, "<p>loaded</p>"));
        Assert.Equal(["<p>a</p>", "<p>loaded</p>"], module.Invocations["setValue"].Select(i => i.Arguments[1]));
    }

    [Theory]
    [InlineData(true, "已复制到剪贴板")]
    [InlineData(false, "复制失败")]
    public void Copy_button_copies_its_text_and_tells_the_outcome(bool copied, string message)
    {
        using var context = new UITestContext();
        // Only a copyClipboard call with "hello" is mocked. Its bool result decides which message
        // the theory expects.
        context.JSInterop.Setup<bool>("copyClipboard", "hello").SetResult(copied);

        var page = context.Render(b =>
        {
            // The AntContainer rendered beside the button is where the outcome message appears in
            // the markup.
            b.OpenComponent<AntContainer>(0);
            b.CloseComponent();
            b.OpenComponent<CopyTextButton>(1);
            b.AddComponentParameter(2, "Text", "hello");
            b.CloseComponent();
        });
        page.Find("button.copy-text-btn").Click();

        page.WaitForAssertion(() => Assert.Contains(message, page.Markup));
    }
}
