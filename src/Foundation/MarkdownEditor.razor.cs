/*
 * Hosts a Markdown editor run by a JavaScript module on a textarea this component renders itself.
 * After the first render it imports the module and initializes it by id with the element, current
 * Value, placeholder, a .NET reference and the auto-save option. Edits come back through
 * OnContentChanged. Later Value changes from the parent are pushed with setValue. Disposal
 * destroys the editor by id, then releases the module and the reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Oblalix.Web.Foundation;

/// <summary>
/// MarkdownEditor 组件的 C# 逻辑
/// </summary>
public class MarkdownEditor : ComponentBase, IAsyncDisposable
{
    private ElementReference _editorContainer;
    private IJSObjectReference? _module;
    private string _editorId = $"mde-{Guid.NewGuid():N}";
    private DotNetObjectReference<MarkdownEditor>? _dotNetRef;

    [Inject] IJSRuntime JSRuntime { get; set; } = default!;

    /// <summary>
    /// Markdown 内容（支持 @bind-Value）
    /// </summary>
    [Parameter] public string? Value { get; set; }

    /// <summary>
    /// 内容变更回调
    /// </summary>
    [Parameter] public EventCallback<string> ValueChanged { get; set; }

    /// <summary>
    /// 占位提示文字
    /// </summary>
    [Parameter] public string Placeholder { get; set; } = "请输入内容...";

    /// <summary>
    /// 编辑器高度
    /// </summary>
    [Parameter] public string Height { get; set; } = "300px";

    /// <summary>
    /// 是否自动保存草稿
    /// </summary>
    [Parameter] public bool AutoSave { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "textarea");
        builder.AddAttribute(1, "id", _editorId);
        builder.AddAttribute(2, "class", "markdown-editor");
        // Height is appended as given, so it must carry its unit; the default yields "min-height:
        // 300px".
        builder.AddAttribute(3, "style", "min-height: " + Height);
        builder.AddElementReferenceCapture(4, value => _editorContainer = value);
        builder.CloseElement();
    }

    /// <summary>
    /// 父组件在首次渲染后改变 Value（如异步加载数据后）时，把新内容推给编辑器
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        var previous = Value;
        await base.SetParametersAsync(parameters);
        // Until the module is loaded nothing is pushed, because initialize later reads whatever
        // Value holds. Strings compare by content, so passing the same text again is skipped.
        if (_module != null && Value != previous)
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
                "import", "./_content/Oblalix.Web.UI/Components/Editors/MarkdownEditor.razor.js");

            // Placeholder and AutoSave are read only here, so changing them after the first render
            // does not reach the editor.
            await _module.InvokeVoidAsync("initialize",
                _editorId, _editorContainer, Value ?? "", Placeholder, _dotNetRef, new { autoSave = AutoSave });
        }
    }

    [JSInvokable]
    public async Task OnContentChanged(string markdown)
    {
        // Value is set before the parent is told, so a @bind parent echoing the text back causes
        // no setValue. For example, "ab" arrives from JS, Value becomes "ab", the parent passes
        // "ab" back, and previous equals the new value.
        Value = markdown;
        await ValueChanged.InvokeAsync(markdown);
    }

    public async ValueTask DisposeAsync()
    {
        if (_module != null)
        {
            try
            {
                await _module.InvokeVoidAsync("destroy", _editorId);
            }
            catch { }

            try
            {
                await _module.DisposeAsync();
            }
            catch { }
        }
        _dotNetRef?.Dispose();
    }
}
