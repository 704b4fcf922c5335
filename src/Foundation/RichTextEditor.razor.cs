/*
 * Hosts a rich-text editor run by a JavaScript module on a div this component renders. After the
 * first render it imports the module and initializes it by id with the element, the current HTML
 * Value, the placeholder and a .NET reference. The module reports edits through OnContentChanged,
 * and later Value changes from the parent are sent with setValue. Disposal destroys the editor by
 * id, then releases the module and the reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Oblalix.Web.Foundation;

/// <summary>
/// RichTextEditor 组件的 C# 逻辑
/// </summary>
public class RichTextEditor : ComponentBase, IAsyncDisposable
{
    private ElementReference _editorContainer;
    private IJSObjectReference? _module;
    private string _editorId = $"rte-{Guid.NewGuid():N}";
    private DotNetObjectReference<RichTextEditor>? _dotNetRef;

    [Inject] IJSRuntime JSRuntime { get; set; } = default!;

    /// <summary>
    /// 编辑器 HTML 内容（支持 @bind-Value）
    /// </summary>
    [Parameter] public string? Value { get; set; }

    /// <summary>
    /// 内容变更回调，用于双向绑定（@bind-Value）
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

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", _editorId);
        builder.AddAttribute(2, "class", "rich-text-editor");
        // Height is concatenated without checks, so it needs its unit; the default gives
        // "min-height: 300px".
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
        // Before the module exists nothing is sent, since initialize reads the latest Value. A
        // parent re-render with identical HTML is skipped by the content comparison.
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
                "import", "./_content/Oblalix.Web.UI/Components/Editors/RichTextEditor.razor.js");
            
            // Placeholder is passed only at initialization, so a later change does not reach the
            // editor.
            await _module.InvokeVoidAsync("initialize",
                _editorId, _editorContainer, Value ?? "", Placeholder, _dotNetRef);
        }
    }

    /// <summary>
    /// JS 回调：编辑器内容变更
    /// </summary>
    [JSInvokable]
    public async Task OnContentChanged(string html)
    {
        // Setting Value before notifying the parent means the echoed HTML equals previous in
        // SetParametersAsync. Because of that, the editor is not sent back its own edit.
        Value = html;
        await ValueChanged.InvokeAsync(html);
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
