/*
 * A large text-style button that flips the shared LayoutStateService.IsZenMode flag when clicked.
 * It shows one of two gradient corner icons, chosen by the flag's current value. StateHasChanged
 * is subscribed to LayoutState.OnChange in OnInitialized and removed in Dispose. Because of that
 * subscription, the icon rerenders whenever the service raises OnChange, including changes started
 * by other components. The click callback is also bound to this component, so the button rerenders
 * after its own toggle.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.Localization;
using Microsoft.Extensions.Localization;
using AntDesign;
using Volo.Abp.AspNetCore.Components;


namespace Oblalix.Web.Foundation;
public class ZenModeButton : AbpComponentBase, IDisposable
{
    /// <summary>
    /// Declared nullable, but every member dereferences it without a check. They rely on injection
    /// having set it before OnInitialized runs.
    /// </summary>
    [Inject] private LayoutStateService? LayoutState { get; set; }
    public ZenModeButton()
    {
        // Sets which resource the AbpComponentBase localizer reads from for this component.
        LocalizationResource = typeof(BaseLocalizationResource);
    }
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Button>(0);
        builder.AddComponentParameter(1, "Type", ButtonType.Text);
        builder.AddComponentParameter(2, "Size", ButtonSize.Large);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleZenMode));
        builder.AddComponentParameter(4, "Style", "display:inline-flex; align-items:center; justify-content:center;");
        builder.AddAttribute(5, "ChildContent", (RenderFragment)delegate (RenderTreeBuilder iconBuilder)
        {
            // The two SVGs differ only in their corner paths and use separate sequence numbers, so
            // switching state replaces the markup frame.
            if (LayoutState.IsZenMode)
            {
                iconBuilder.AddMarkupContent(6, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 24 24\" fill=\"none\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"><defs><linearGradient id=\"zen-mode-grad\" x1=\"0\" y1=\"0\" x2=\"24\" y2=\"24\" gradientUnits=\"userSpaceOnUse\"><stop offset=\"0%\" stop-color=\"#1677ff\"></stop>\r\n                    <stop offset=\"100%\" stop-color=\"#722ed1\"></stop></linearGradient></defs>\r\n            <path d=\"M8 3v3a2 2 0 0 1-2 2H3\" stroke=\"url(#zen-mode-grad)\"></path>\r\n            <path d=\"M21 8h-3a2 2 0 0 1-2-2V3\" stroke=\"url(#zen-mode-grad)\"></path>\r\n            <path d=\"M3 16h3a2 2 0 0 1 2 2v3\" stroke=\"url(#zen-mode-grad)\"></path>\r\n            <path d=\"M16 21v-3a2 2 0 0 1 2-2h3\" stroke=\"url(#zen-mode-grad)\"></path></svg>");
            }
            else
            {
                iconBuilder.AddMarkupContent(7, "<svg width=\"16\" height=\"16\" viewBox=\"0 0 24 24\" fill=\"none\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"><defs><linearGradient id=\"zen-mode-grad\" x1=\"0\" y1=\"0\" x2=\"24\" y2=\"24\" gradientUnits=\"userSpaceOnUse\"><stop offset=\"0%\" stop-color=\"#1677ff\"></stop>\r\n                    <stop offset=\"100%\" stop-color=\"#722ed1\"></stop></linearGradient></defs>\r\n            <path d=\"M8 3H5a2 2 0 0 0-2 2v3\" stroke=\"url(#zen-mode-grad)\"></path>\r\n            <path d=\"M21 8V5a2 2 0 0 0-2-2h-3\" stroke=\"url(#zen-mode-grad)\"></path>\r\n            <path d=\"M3 16v3a2 2 0 0 0 2 2h3\" stroke=\"url(#zen-mode-grad)\"></path>\r\n            <path d=\"M16 21h3a2 2 0 0 0 2-2v-3\" stroke=\"url(#zen-mode-grad)\"></path></svg>");
            }
        });
        builder.CloseComponent();
    }
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Subscribes after base initialization. Each subscription must be matched by the removal
        // in Dispose.
        LayoutState.OnChange += StateHasChanged;
    }
    private void ToggleZenMode()
    {
        // Only writes the flag. Other subscribers see the change only if the service raises
        // OnChange.
        LayoutState.IsZenMode = !LayoutState.IsZenMode;
    }
    public void Dispose()
    {
        // Unsubscribing stops the service from keeping a reference to this disposed component and
        // calling StateHasChanged on it.
        LayoutState.OnChange -= StateHasChanged;
    }
}
