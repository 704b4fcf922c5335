using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Web.Common.Components;

public class BreadcrumbComponent : ComponentBase
{
    [Parameter]
    public List<BreadcrumbModel> BreadcrumbItems { get; set; }

    /// <summary>
    /// A null or empty list still renders an empty Breadcrumb, so callers need not guard against
    /// it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Breadcrumb>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            // Both checks only skip the loop; foreach over an empty list would already render
            // nothing.
            if (BreadcrumbItems != null)
            {
                if (BreadcrumbItems.Any())
                {
                    foreach (var item in BreadcrumbItems)
                    {
                        __builder2.OpenComponent<BreadcrumbItem>(2);
                        __builder2.AddComponentParameter(3, "Href", item.Url);
                        __builder2.AddAttribute(4, "ChildContent", (RenderFragment)((__builder3) =>
                        {
                            // The icon is optional; Icon is turned into text with ToString, so any
                            // value whose string form is an icon name works.
                            if (item.Icon != null)
                            {
                                __builder3.OpenComponent<Icon>(5);
                                __builder3.AddComponentParameter(6, "Type", item.Icon.ToString());
                                __builder3.AddComponentParameter(7, "Theme", IconThemeType.Outline);
                                __builder3.CloseComponent();
                            }
                            // Text follows the icon inside the same item, so the icon sits to its
                            // left.
                            __builder3.AddContent(8, item.Text);
                        }));
                        __builder2.CloseComponent();
                    }
                }
            }

        }));
        __builder.CloseComponent();
    }
}
