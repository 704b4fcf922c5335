/*
 * A Blazor component whose render tree is left empty, so placing it produces no markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Oblalix.Modules.Fragment;

public class RenderFragment : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
    }
}
