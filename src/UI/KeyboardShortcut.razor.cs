/*
 * Listens for one key combination through a browser script module and raises OnTrigger when the
 * script reports a match. It renders no markup. Registration is keyed by a per-instance id and is
 * sent again with that same id whenever parameters change after the module has loaded. On the
 * first pass, OnParametersSetAsync runs before the module exists, so the first registration comes
 * from OnAfterRenderAsync.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace Oblalix.Web.UI;

using System.Threading.Tasks;

public class KeyboardShortcut : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Stable id for the lifetime of the instance, so re-registering replaces this listener's
    /// settings rather than adding another.
    /// </summary>
    private readonly string _id = $"ks-{Guid.NewGuid():N}";
    private IJSObjectReference? _module;
    private DotNetObjectReference<KeyboardShortcut>? _dotNetRef;

    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;

    [Parameter]
    public string Key { get; set; } = "Enter";

    [Parameter]
    public bool Ctrl { get; set; }

    [Parameter]
    public bool Alt { get; set; }

    [Parameter]
    public bool Shift { get; set; }

    [Parameter]
    public EventCallback OnTrigger { get; set; }

    /// <summary>
    /// Sent to the script as an option; turning it off re-registers with enabled false instead of
    /// unregistering.
    /// </summary>
    [Parameter]
    public bool Enabled { get; set; } = true;

    [Parameter]
    public bool ExactModifiers { get; set; }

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
    /// Skips while the module is null, which covers the parameter pass that precedes the first
    /// render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        if (_module is not null)
        {
            await RegisterAsync();
        }
    }

    private async Task RegisterAsync()
    {
        // Guards direct calls made before the import has completed.
        if (_module is null) return;
        var options = new
        {
            key = Key,
            ctrl = Ctrl,
            alt = Alt,
            shift = Shift,
            enabled = Enabled,
            exactModifiers = ExactModifiers
        };
        await _module.InvokeVoidAsync("register", _id, options, _dotNetRef);
    }

    /// <summary>
    /// Invoked by the script through the .NET reference passed with register.
    /// </summary>
    [JSInvokable]
    public async Task OnKeyTriggered()
    {
        await OnTrigger.InvokeAsync();
    }

    public async ValueTask DisposeAsync()
    {
        if (_module is not null)
        {
            // Each step is wrapped so a failed unregister still lets the module and reference be
            // disposed.
            try { await _module.InvokeVoidAsync("unregister", _id); } catch { }
            try { await _module.DisposeAsync(); } catch { }
        }
        _dotNetRef?.Dispose();
    }
}
