/*
 * Sets page head metadata through Blazor's PageTitle and HeadContent, which move their content
 * into the document head instead of rendering it in place. The title, the description and two
 * site-verification meta tags are each emitted only when their parameter has non-whitespace text.
 * A browsermode tag is always added, and a robots noindex tag is added only on request.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Oblalix.Web.Foundation.Components;

public class TitleDescription : ComponentBase
{
    [Parameter]
    public string Title { get; set; }

    [Parameter]
    public string Description { get; set; }

    [Parameter]
    public string BaiduVerification { get; set; }

    [Parameter]
    public string SoVerification { get; set; }

    [Parameter]
    public bool? NoIndex { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // A null, empty or whitespace Title skips PageTitle altogether, leaving the document title
        // to whatever else sets it.
        if (!string.IsNullOrWhiteSpace(Title))
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.AddContent(2, Title);
            }));
            builder.CloseComponent();
        }
        builder.OpenComponent<HeadContent>(3);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(headBuilder =>
        {
            // Each optional tag is built with AddAttribute, so its content value is encoded as an
            // attribute value rather than inserted as raw markup.
            if (!string.IsNullOrWhiteSpace(Description))
            {
                headBuilder.OpenElement(5, "meta");
                headBuilder.AddAttribute(6, "name", "description");
                headBuilder.AddAttribute(7, "content", Description);
                headBuilder.CloseElement();
            }
            if (!string.IsNullOrWhiteSpace(BaiduVerification))
            {
                headBuilder.OpenElement(8, "meta");
                headBuilder.AddAttribute(9, "name", "baidu-site-verification");
                headBuilder.AddAttribute(10, "content", BaiduVerification);
                headBuilder.CloseElement();
            }
            if (!string.IsNullOrWhiteSpace(SoVerification))
            {
                headBuilder.OpenElement(11, "meta");
                headBuilder.AddAttribute(12, "name", "360-site-verification");
                headBuilder.AddAttribute(13, "content", SoVerification);
                headBuilder.CloseElement();
            }
            // Fixed tags are written as markup strings because they carry no parameter values.
            headBuilder.AddMarkupContent(14, "<meta name=\"browsermode\" content=\"application\">");
            // NoIndex is nullable, so both null and false leave the page indexable, and only an
            // explicit true adds the tag.
            if (NoIndex == true)
            {
                headBuilder.AddMarkupContent(15, "<meta name=\"robots\" content=\"noindex\">");
            }
        }));
        builder.CloseComponent();
    }
}
