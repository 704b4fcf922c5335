/*
 * Turns a list of BreadcrumbModel entries into an Ant Design breadcrumb trail, with an optional
 * outline icon before each text. Every entry except the last links to its Url, and the last is
 * plain text marking the current page.
 */
using System.Collections.Generic;
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Foundation;

public class BreadcrumbComponent : ComponentBase
{
    [Parameter]
    public List<BreadcrumbModel> BreadcrumbItems { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Breadcrumb>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            // A null or empty list renders an empty Breadcrumb container, not nothing.
            if (BreadcrumbItems == null || BreadcrumbItems.Count == 0)
            {
                return;
            }

            var lastIndex = BreadcrumbItems.Count - 1;
            for (var index = 0; index < BreadcrumbItems.Count; index++)
            {
                var item = BreadcrumbItems[index];
                var isLast = index == lastIndex;

                itemsBuilder.OpenComponent<BreadcrumbItem>(2);
                // A null Href makes the final crumb plain text even when its Url is set.
                itemsBuilder.AddAttribute(3, "Href", isLast ? null : item.Url);
                itemsBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    if (item.Icon != null)
                    {
                        contentBuilder.OpenComponent<Icon>(5);
                        contentBuilder.AddAttribute(6, "Type", item.Icon.ToString());
                        contentBuilder.AddAttribute(7, "Theme", IconThemeType.Outline);
                        contentBuilder.CloseComponent();
                    }

                    contentBuilder.AddContent(8, item.Text);
                }));
                // Entries are keyed by object reference, so the same BreadcrumbModel instance must
                // not appear twice in one list; Blazor rejects duplicate sibling keys.
                itemsBuilder.SetKey(item);
                itemsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
