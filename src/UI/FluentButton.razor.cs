/*
 * Renders a styled button, or a label element when As is "label", with class names built from
 * Appearance, Size, Danger and the disabled state. An optional icon or a loading spinner sits
 * before a label span holding the child content. Every element carries the same scope attribute.
 * Clicks pass through one handler that drops them while Disabled or Loading is set, which also
 * covers the label form, since a label has no disabled attribute.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;

namespace Oblalix.Web.UI;

using System.Threading.Tasks;

public class FluentButton : ComponentBase
{
    /// <summary>
    /// Written with no value onto the root element, the icon and label spans and the spinner
    /// markup, so all of them share one scope attribute.
    /// </summary>
    private const string CssScope = "b-s7hvm2v4rn";

    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool Danger { get; set; }
    [Parameter] public bool Loading { get; set; }
    [Parameter] public string? Type { get; set; }
    [Parameter] public string? Title { get; set; }
    [Parameter] public string? Style { get; set; }
    [Parameter] public string? Radius { get; set; }
    [Parameter] public RenderFragment? Icon { get; set; }
    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

    /// <summary>
    /// default | primary | secondary | link | text
    /// </summary>
    [Parameter] public string Appearance { get; set; } = "default";

    /// <summary>small | medium | large</summary>
    [Parameter] public string Size { get; set; } = "medium";

    /// <summary>渲染标签：button | label</summary>
    [Parameter] public string As { get; set; } = "button";

    /// <summary>
    /// Compared case-insensitively, so "Label" also selects the label element; any other value
    /// renders a button.
    /// </summary>
    private bool IsLabel => string.Equals(As, "label", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Loading counts as disabled, so a button stays inert while its spinner shows.
    /// </summary>
    private bool IsButtonDisabled => Disabled || Loading;

    /// <summary>
    /// Radius is a bare number that gets "px" appended and is placed before Style. For example,
    /// Radius "8" and Style "color:red" give "border-radius:8px;color:red".
    /// </summary>
    private string ResolvedStyle
    {
        get
        {
            if (string.IsNullOrWhiteSpace(Radius)) return Style;
            var radiusStyle = $"border-radius:{Radius}px;";
            if (string.IsNullOrWhiteSpace(Style)) return radiusStyle;
            return radiusStyle + Style;
        }
    }

    /// <summary>
    /// Falls back to "button" so the element does not take the browser's default submit type inside
    /// a form.
    /// </summary>
    private string ResolvedButtonType => string.IsNullOrWhiteSpace(Type) ? "button" : Type;

    private string CssClass
    {
        get
        {
            // Trimmed and lower-cased before matching; "default" and unknown values add no
            // appearance class.
            var tone = (Appearance ?? string.Empty).Trim().ToLowerInvariant() switch
            {
                "primary" => "is-primary",
                "secondary" => "is-secondary",
                "link" => "is-link",
                "text" => "is-text",
                _ => string.Empty
            };

            // "medium" and unknown values add no size class.
            var sizeName = (Size ?? string.Empty).Trim().ToLowerInvariant() switch
            {
                "small" => "is-small",
                "large" => "is-large",
                _ => string.Empty
            };

            var danger = Danger ? " is-danger" : string.Empty;
            var disabled = (Disabled || Loading) ? " is-disabled" : string.Empty;
            // The caller's Class is appended last, after the built names.
            var extra = string.IsNullOrWhiteSpace(Class) ? string.Empty : " " + Class!.Trim();

            // Tracing Appearance " Primary", Size "medium" and Danger true: the template gives
            // "fluent-btn is-primary  is-danger", and the replace collapses the double space to
            // give "fluent-btn is-primary is-danger".
            return ($"fluent-btn {tone} {sizeName}{danger}{disabled}".Replace("  ", " ").Trim() + extra).Trim();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The label form gets no type or disabled attribute and shows no spinner; Loading only
        // adds the disabled class and blocks clicks.
        if (IsLabel)
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", CssClass);
            builder.AddAttribute(2, "id", Id);
            builder.AddAttribute(3, "style", ResolvedStyle);
            builder.AddAttribute(4, "title", Title);
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
            builder.AddAttribute(6, CssScope);
            if (Icon is not null)
            {
                // The icon takes 7 to 10 and the label 11 to 14, matching the four numbers each
                // helper uses.
                RenderIcon(builder, 7);
            }
            RenderLabel(builder, 11);
            builder.CloseElement();
            return;
        }

        // The button branch starts at 15 so its frames never share numbers with the label branch.
        builder.OpenElement(15, "button");
        builder.AddAttribute(16, "class", CssClass);
        builder.AddAttribute(17, "id", Id);
        builder.AddAttribute(18, "style", ResolvedStyle);
        builder.AddAttribute(19, "title", Title);
        builder.AddAttribute(20, "type", ResolvedButtonType);
        // Blazor writes the boolean disabled attribute only when the value is true.
        builder.AddAttribute(21, "disabled", IsButtonDisabled);
        builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        builder.AddAttribute(23, CssScope);
        // The spinner takes the icon's place while loading; an Icon is not shown at the same time.
        if (Loading)
        {
            builder.AddMarkupContent(24, "<span class=\"fluent-btn-spinner\" " + CssScope + "></span>");
        }
        else if (Icon is not null)
        {
            RenderIcon(builder, 25);
        }
        RenderLabel(builder, 29);
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence through sequence + 3, so callers reserve four numbers.
    /// </summary>
    private void RenderIcon(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence, "span");
        builder.AddAttribute(sequence + 1, "class", "fluent-btn-icon");
        builder.AddAttribute(sequence + 2, CssScope);
        builder.AddContent(sequence + 3, Icon);
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence through sequence + 3; a null ChildContent leaves the span empty.
    /// </summary>
    private void RenderLabel(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenElement(sequence, "span");
        builder.AddAttribute(sequence + 1, "class", "fluent-btn-label");
        builder.AddAttribute(sequence + 2, CssScope);
        builder.AddContent(sequence + 3, ChildContent);
        builder.CloseElement();
    }

    /// <summary>
    /// Repeats the disabled check because the label element cannot be disabled and would otherwise
    /// still deliver clicks.
    /// </summary>
    private Task HandleClickAsync(MouseEventArgs args)
    {
        if (Disabled || Loading) return Task.CompletedTask;
        // Returns a completed task when no handler is bound, rather than invoking an empty
        // callback.
        if (!OnClick.HasDelegate) return Task.CompletedTask;
        return OnClick.InvokeAsync(args);
    }
}
