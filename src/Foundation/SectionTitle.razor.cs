/*
 * Renders a section heading as one Ant Design grid row whose cells line up along their bottom
 * edge. The cells are the title, optional extra text, a stretching spacer and an optional
 * right-hand fragment. The spacing parameters are merged into one inline style holding only the
 * values that were set. The tree is built directly with RenderTreeBuilder, so the sequence numbers
 * are fixed literals and each optional cell keeps its own numbers whether or not it is emitted.
 */
using AntDesign;
using Oblalix.Web.BasicTheme;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using OneOf;
using System.Linq;
using Volo.Abp.AspNetCore.Components;

namespace Oblalix.Web.Foundation;

public class SectionTitle : ComponentBase
{
    [Parameter, EditorRequired] public string Title { get; set; } = string.Empty;
    [Parameter] public string ExtraText { get; set; }
    [Parameter] public string PaddingTop { get; set; }
    /// <summary>
    /// Defaults to 14px, so a bottom padding is always written unless a caller passes a blank
    /// value.
    /// </summary>
    [Parameter] public string PaddingBottom { get; set; } = "14px";
    [Parameter] public string MarginTop { get; set; }
    [Parameter] public string MarginBottom { get; set; }
    [Parameter] public RenderFragment RightContent { get; set; }

    /// <summary>
    /// Example: PaddingTop "8px" with the rest unset gives "padding-top: 8px; padding-bottom:
    /// 14px"; if every value is blank the result is an empty string.
    /// </summary>
    private string ContainerStyle =>
        string.Join("; ", new[]
        {
            CssValue("padding-top", PaddingTop),
            CssValue("padding-bottom", PaddingBottom),
            CssValue("margin-top", MarginTop),
            CssValue("margin-bottom", MarginBottom)
        }.Where(x => x != null));

    /// <summary>
    /// Returns null for null or whitespace input, which lets ContainerStyle filter that property
    /// out instead of writing an empty declaration.
    /// </summary>
    private static string CssValue(string property, string value) =>
        !string.IsNullOrWhiteSpace(value) ? property + ": " + value : null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<GridRow>(0);
        builder.AddComponentParameter(1, "Align", RowAlign.Bottom);
        builder.AddComponentParameter(2, "Class", "section-title");
        builder.AddComponentParameter(3, "Style", ContainerStyle);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(rowBuilder =>
        {
            rowBuilder.OpenComponent<GridCol>(5);
            // "none" keeps the title cell at its content width instead of letting it grow.
            rowBuilder.AddComponentParameter(6, "Flex", (OneOf<string, int>)"none");
            rowBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(colBuilder =>
            {
                colBuilder.OpenElement(8, "span");
                colBuilder.AddAttribute(9, "class", "section-heading");
                colBuilder.AddAttribute(10, "b-w6e2x5l79s");
                colBuilder.AddContent(11, Title);
                colBuilder.CloseElement();
            }));
            rowBuilder.CloseComponent();

            // The extra text cell is skipped entirely when the text is blank.
            if (!string.IsNullOrWhiteSpace(ExtraText))
            {
                rowBuilder.OpenComponent<GridCol>(12);
                rowBuilder.AddComponentParameter(13, "Flex", (OneOf<string, int>)"none");
                rowBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.OpenElement(15, "span");
                    colBuilder.AddAttribute(16, "class", "section-extra");
                    colBuilder.AddAttribute(17, "b-w6e2x5l79s");
                    colBuilder.AddContent(18, ExtraText);
                    colBuilder.CloseElement();
                }));
                rowBuilder.CloseComponent();
            }

            // This empty "auto" cell takes up the leftover width, which pushes the right-hand
            // content to the far edge.
            rowBuilder.OpenComponent<GridCol>(19);
            rowBuilder.AddComponentParameter(20, "Flex", (OneOf<string, int>)"auto");
            rowBuilder.CloseComponent();

            if (RightContent != null)
            {
                rowBuilder.OpenComponent<GridCol>(21);
                rowBuilder.AddComponentParameter(22, "Flex", (OneOf<string, int>)"none");
                rowBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(colBuilder =>
                {
                    colBuilder.AddContent(24, RightContent);
                }));
                rowBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
