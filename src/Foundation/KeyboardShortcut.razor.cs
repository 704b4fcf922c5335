/*
 * Binds one key combination to OnTrigger through a JavaScript module. After the first render it
 * imports the module and registers this instance's id, config and .NET reference. It then
 * re-registers whenever parameters are set again. The module calls back through OnKeyTriggered,
 * and disposal unregisters the id before releasing the module and the reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Oblalix.Web.Foundation;

/// <summary>
/// KeyboardShortcut 组件的 C# 逻辑，支持禁用切换时同步状态
/// </summary>
public class KeyboardShortcut : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Unique per instance, so several shortcuts on one page register under separate ids.
    /// </summary>
    private readonly string _id = $"ks-{Guid.NewGuid():N}";
    private IJSObjectReference? _module;
    private DotNetObjectReference<KeyboardShortcut>? _dotNetRef;

    [Inject] private IJSRuntime JSRuntime { get; set; } = default!;

    [Parameter] public string Key { get; set; } = "Enter";
    [Parameter] public bool Ctrl { get; set; }
    [Parameter] public bool Alt { get; set; }
    [Parameter] public bool Shift { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public EventCallback OnTrigger { get; set; }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            _dotNetRef = DotNetObjectReference.Create(this);
            _module = await JSRuntime.InvokeAsync<IJSObjectReference>(
                "import", "./_content/Oblalix.Web.UI/Components/Interop/KeyboardShortcut.razor.js");
            await RegisterAsync();
        }
    }

    /// <summary>
    /// This also runs before the first render, while _module is still null, so the first
    /// registration is left to OnAfterRenderAsync.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (_module != null)
        {
            await RegisterAsync();
        }
    }

    private async Task RegisterAsync()
    {
        if (_module == null) return;

        // Enabled travels with the rest of the config, so toggling it is just another register
        // call under the same id.
        var config = new
        {
            key = Key,
            ctrl = Ctrl,
            alt = Alt,
            shift = Shift,
            enabled = Enabled
        };

        await _module.InvokeVoidAsync("register", _id, config, _dotNetRef);
    }

    [JSInvokable]
    public async Task OnKeyTriggered()
    {
        await OnTrigger.InvokeAsync();
    }

    /// <summary>
    /// Each JS call has its own try, so a failure in unregister still lets the module be released
    /// and the .NET reference be disposed.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_module != null)
        {
            try
            {
                await _module.InvokeVoidAsync("unregister", _id);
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
