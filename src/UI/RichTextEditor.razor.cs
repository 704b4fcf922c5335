/*
 * Renders an empty div and hands it to a browser script module that turns it into a rich-text
 * editor producing HTML. Edits return through a .NET object reference into Value and ValueChanged.
 * Setup runs once after the first render, when the div's element reference is available. Disposal
 * tears down the script side by id before releasing the module and the .NET reference.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Oblalix.Web.UI;

using System.Threading.Tasks;

public class RichTextEditor : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Per-instance random id that keys this editor's state inside the script.
    /// </summary>
    private string _editorId = $"rte-{Guid.NewGuid():N}";
    private ElementReference _editorContainer;
    private IJSObjectReference? _module;
    private DotNetObjectReference<RichTextEditor>? _dotNetRef;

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

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", _editorId);
        builder.AddAttribute(2, "class", "rich-text-editor");
        // Height is used verbatim, so it needs a CSS unit such as "300px".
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
            _dotNetRef = DotNetObjectReference.Create(this);
            _module = await JSRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/Oblalix.Web.UI/Components/Editors/RichTextEditor.razor.js");
            // Initial content and placeholder are sent only on the first render; a null Value
            // becomes an empty string.
            await _module.InvokeVoidAsync("initialize", _editorId, _editorContainer, Value ?? "", Placeholder, _dotNetRef);
        }
    }

    /// <summary>
    /// Script callback carrying the editor's HTML. Value is stored before ValueChanged fires, so a
    /// bound parent sees the same content.
    /// </summary>
    [JSInvokable]
    public async Task OnContentChanged(string html)
    {
        Value = html;
        await ValueChanged.InvokeAsync(html);
    }

    public async ValueTask DisposeAsync()
    {
        if (_module is not null)
        {
            // Wrapped individually so one failed call does not skip the remaining cleanup.
            try { await _module.InvokeVoidAsync("destroy", _editorId); } catch { }
            try { await _module.DisposeAsync(); } catch { }
        }
        _dotNetRef?.Dispose();
    }
}
