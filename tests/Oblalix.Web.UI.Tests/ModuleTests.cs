/*
 * Renders ExportComponent with UIModule's services and expects its localized export text.
 */
namespace Oblalix.Web.UI.Tests;

public class ModuleTests
{
    [Fact]
    public void Module_start_gives_components_their_localized_texts()
    {
        using var context = new UITestContext();

        var export = context.Render<ExportComponent>();

        Assert.Contains("导出Excel", export.Markup);
    }
}
