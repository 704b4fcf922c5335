/*
 * Renders a plain button that copies the Text parameter to the clipboard through the page's
 * copyClipboard JavaScript function when clicked. Unless ShowMessage is false, it then shows a
 * localized success or error message. The button shows a copy icon followed by ChildContent, or
 * the localized copy label when no content is given.
 */
namespace Oblalix.Web.Foundation;

using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Volo.Abp.AspNetCore.Components;
using Microsoft.JSInterop;

public class CopyTextButton : AbpComponentBase
{
    public CopyTextButton()
    {
        // Set in the constructor so that every L lookup, including the title and label in
        // BuildRenderTree, resolves against this resource from the first render on.
        LocalizationResource = typeof(BaseLocalizationResource);
    }

    [Inject]
    private MessageService MessageService { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Parameter]
    public string Text { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Whether a message is shown after copying
    /// </summary>
    [Parameter]
    public bool ShowMessage { get; set; } = true;

    private async Task CopyAsync()
    {
        // Null, empty or whitespace-only Text makes the click do nothing: no JavaScript call and
        // no message.
        if (string.IsNullOrWhiteSpace(Text))
        {
            return;
        }

        // The copy always runs when there is text. ShowMessage only decides whether the boolean
        // result is reported.
        var copySucceeded = await JS.InvokeAsync<bool>("copyClipboard", Text);
        if (!ShowMessage)
        {
            return;
        }

        if (copySucceeded)
        {
            MessageService.Success(L["Tips:CopySucceeded"].ToString());
        }
        else
        {
            MessageService.Error(L["Tips:CopyFailed"].ToString());
        }
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        // An explicit type of button stops a click inside a form from also submitting that form.
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "copy-text-btn");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CopyAsync));
        builder.AddAttribute(4, "title", L["Action:Copy"]);
        builder.AddAttribute(5, "b-4ptwteubms");
        builder.AddMarkupContent(6, "<svg class=\"copy-text-icon\" width=\"12\" height=\"12\" viewBox=\"0 0 24 24\" fill=\"none\" stroke=\"currentColor\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\" aria-hidden=\"true\" b-4ptwteubms><rect x=\"9\" y=\"9\" width=\"13\" height=\"13\" rx=\"2\" b-4ptwteubms></rect>\r\n        <path d=\"M5 15H4a2 2 0 0 1-2-2V4a2 2 0 0 1 2-2h9a2 2 0 0 1 2 2v1\" b-4ptwteubms></path></svg>");

        // ChildContent replaces only the default text label. The icon markup above is always
        // emitted first.
        if (ChildContent is not null)
        {
            builder.AddContent(7, ChildContent);
        }
        else
        {
            builder.AddContent(8, L["Action:Copy"]);
        }

        builder.CloseElement();
    }
}
