/*
 * Renders a textarea and hands it to a browser script module that turns it into a Markdown editor.
 * Edits come back through a .NET object reference into Value and ValueChanged. The module is
 * imported and initialized only after the first render, because the element reference is filled in
 * only once the textarea exists in the page. The generated id ties this instance to its state in
 * the script, from initialization through to the teardown call in disposal.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Oblalix.Web.UI;

using System.Threading.Tasks;

public class MarkdownEditor : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Random hex id, unique per instance, so several editors on one page get separate script
    /// state.
    /// </summary>
    private string _editorId = $"mde-{Guid.NewGuid():N}";
    private ElementReference _editorContainer;
    private IJSObjectReference? _module;
    private DotNetObjectReference<MarkdownEditor>? _dotNetRef;

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Parameter]
    public string? Value { get; set; }

    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    [Parameter]
    public string Placeholder { get; set; } = "请输入内容...";

    [Parameter]
    public string Height { get; set; } = "300px";

    [Parameter]
    public bool AutoSave { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "textarea");
        builder.AddAttribute(1, "id", _editorId);
        builder.AddAttribute(2, "class", "markdown-editor");
        // Height is joined as given, so it must carry its own unit: the default "300px" gives
        // "min-height: 300px".
        builder.AddAttribute(3, "style", "min-height: " + Height);
        builder.AddElementReferenceCapture(4, reference => _editorContainer = reference);
        builder.CloseElement();
    }

    /// <summary>
    /// A Value that the parent changes after the first render, e.g. once its data has loaded, is
    /// pushed into the editor; the editor's own edits arrive back unchanged and are not sent again.
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        var previous = Value;
        await base.SetParametersAsync(parameters);
        if (_module is not null && Value != previous)
        {
            await _module.InvokeVoidAsync("setValue", _editorId, Value ?? "");
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Created before the import so the same reference can be passed to initialize and
            // later called back by the script.
            _dotNetRef = DotNetObjectReference.Create(this);
            _module = await JSRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/Oblalix.Web.UI/Components/Editors/MarkdownEditor.razor.js");
            // Placeholder and AutoSave reach the script only here, on the first render, and Value
            // later through SetParametersAsync; a null Value is sent as an empty string.
            await _module.InvokeVoidAsync("initialize", _editorId, _editorContainer, Value ?? "", Placeholder, _dotNetRef, new { autoSave = AutoSave });
        }
    }

    /// <summary>
    /// Called from the script with the current Markdown. Value is set before ValueChanged is
    /// raised, so this instance and a two-way-bound parent hold the same text.
    /// </summary>
    [JSInvokable]
    public async Task OnContentChanged(string markdown)
    {
        Value = markdown;
        await ValueChanged.InvokeAsync(markdown);
    }

    public async ValueTask DisposeAsync()
    {
        if (_module is not null)
        {
            // Each cleanup call is wrapped separately, so a failed destroy still lets the module
            // and the .NET reference be released.
            try { await _module.InvokeVoidAsync("destroy", _editorId); } catch { }
            try { await _module.DisposeAsync(); } catch { }
        }
        _dotNetRef?.Dispose();
    }
}
