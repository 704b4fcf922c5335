/*
 * Renders an Ant Design breadcrumb trail from the BreadcrumbItems list. It adds one BreadcrumbItem
 * per model, in list order, and each item shows an optional outline icon followed by its text. The
 * last entry gets no link, and every earlier entry links to its Url.
 */
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation.Components;

public class BreadcrumbComponent : ComponentBase
{
    [Parameter]
    public List<BreadcrumbModel> BreadcrumbItems { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Breadcrumb>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            var items = BreadcrumbItems;
            // A null or empty list still renders the Breadcrumb container, only with no items
            // inside it.
            if (items != null && items.Count > 0)
            {
                int lastIndex = BreadcrumbItems.Count - 1;
                for (int index = 0; index < BreadcrumbItems.Count; index++)
                {
                    BreadcrumbModel item = BreadcrumbItems[index];
                    bool isLast = index == lastIndex;
                    itemsBuilder.OpenComponent<BreadcrumbItem>(2);
                    // With three items, indexes 0 and 1 get their Url as Href and index 2 gets
                    // null, so the final crumb is plain text rather than a link.
                    itemsBuilder.AddComponentParameter(3, "Href", isLast ? null : item.Url);
                    itemsBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        if (item.Icon != null)
                        {
                            contentBuilder.OpenComponent<Icon>(5);
                            // The icon type comes from the model's Icon through ToString, so any
                            // value whose string form is a valid icon name works here.
                            contentBuilder.AddComponentParameter(6, "Type", item.Icon.ToString());
                            contentBuilder.AddComponentParameter(7, "Theme", IconThemeType.Outline);
                            contentBuilder.CloseComponent();
                        }
                        contentBuilder.AddContent(8, item.Text);
                    }));
                    // Keying by the model instance lets the diff match items across renders. If
                    // the same instance appears twice in the list, the siblings get duplicate
                    // keys, which Blazor rejects.
                    itemsBuilder.SetKey(item);
                    itemsBuilder.CloseComponent();
                }
            }
        }));
        builder.CloseComponent();
    }
}
