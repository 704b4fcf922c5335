/*
 * Renders a primary button whose label is the localized "Action:ExcelExport" text. A click raises
 * OnExportItems so the parent can perform the export.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;

public class ExportComponent: AbpComponentBase
{
    [Parameter]
    public EventCallback<MouseEventArgs> OnExportItems { get; set; }
        
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Must be set before the first render so that L resolves the label key against
        // BaseLocalizationResource.
        LocalizationResource = typeof(BaseLocalizationResource);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Button>(0);
        builder.AddAttribute(1, "Type", ButtonType.Primary);
        builder.AddAttribute(2, "Size", ButtonSize.Default);
        // The handler receives a default (null) MouseEventArgs, not the real click arguments.
        builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnExportItems.InvokeAsync()));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            // By the usual localizer rule, a missing key shows the key name itself.
            contentBuilder.AddContent(5, L["Action:ExcelExport"]);
        }));
        builder.CloseComponent();
    }
}
