/*
 * Renders an AntDesign Breadcrumb with one BreadcrumbItem per model in BreadcrumbItems. Each item
 * links to the model's Url and shows its Text, with an outline icon in front when Icon is set. The
 * tree is built by hand, so every pass of the loop reuses the same sequence numbers 2 to 8.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common.Components;

public class BreadcrumbComponent : ComponentBase
{
    [Parameter]
    public List<BreadcrumbModel> BreadcrumbItems { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Breadcrumb>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)((itemsBuilder) =>
        {
            // A null or empty list still renders the Breadcrumb wrapper, only with no items inside
            // it.
            if (BreadcrumbItems != null)
            {
                if (BreadcrumbItems.Any())
                {
                    foreach (var item in BreadcrumbItems)
                    {
                        itemsBuilder.OpenComponent<BreadcrumbItem>(2);
                        itemsBuilder.AddComponentParameter(3, "Href", item.Url);
                        itemsBuilder.AddAttribute(4, "ChildContent", (RenderFragment)((contentBuilder) =>
                        {
                            if (item.Icon != null)
                            {
                                contentBuilder.OpenComponent<Icon>(5);
                                // The icon type is whatever Icon.ToString() yields for the model's
                                // value.
                                contentBuilder.AddComponentParameter(6, "Type", item.Icon.ToString());
                                contentBuilder.AddComponentParameter(7, "Theme", IconThemeType.Outline);
                                contentBuilder.CloseComponent();
                            }
                            contentBuilder.AddContent(8, item.Text);
                        }));
                        itemsBuilder.CloseComponent();
                    }
                }
            }

        }));
        builder.CloseComponent();
    }
}
