/*
 * Opens ItemsPage's dialog and drawer inside an AntContainer, which renders the modal and drawer
 * markup that the tests search. The dialog test makes OnOk fail once with a validation error. It
 * expects the modal to stay open showing that message, then to close on the next OK. The drawer
 * test expects its form's SubmitAsync to decide whether OK closes the drawer.
 */
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Validation;

namespace Oblalix.Web.UI.Tests;

/// <summary>
/// The create/edit dialog and the drawer form a page opens with BuildDialog and BuildDrawer.
/// </summary>
public class DialogTests
{
    [Fact]
    public async Task Dialog_hands_the_form_options_to_OnOk_and_stays_open_with_the_message_of_a_validation_error()
    {
        var (context, _) = PageTests.Host(0);
        using var __ = context;
        var container = context.Render<AntContainer>();
        context.Get<MessageService>().Config(new MessageGlobalConfig { Duration = 0.2 });
        var page = context.Render<ItemsPage>();
        var input = new Item { Name = "新条目" };
        var received = new List<ExpandInputOption<Item>>();

        // Built through InvokeAsync so it runs on the renderer's dispatcher. OnOk is set on the
        // returned ModalRef only after that.
        var dialog = await page.InvokeAsync(() => page.Instance.Dialog(input));
        dialog.OnOk = async options =>
        {
            received.Add(options);
            // Only the first OK throws, so the second OK succeeds and the modal can close.
            if (received.Count == 1)
            {
                throw new AbpValidationException("invalid", [new ValidationResult("名称不能为空")]);
            }
        };
        container.WaitForAssertion(() => Assert.Contains("form of 新条目", container.Markup));

        // The click is awaited only after the error message shows. At that point exactly one modal
        // must still be open.
        var failedOk = container.Find(".ant-modal-footer .ant-btn-primary").ClickAsync(new());
        container.WaitForAssertion(() => Assert.Contains("名称不能为空", container.Markup));
        await failedOk;
        Assert.Single(container.FindAll(".ant-modal-open"));

        container.Find(".ant-modal-footer .ant-btn-primary").Click();
        container.WaitForAssertion(() => Assert.Equal(2, received.Count));
        // Both calls received options whose MasterData is the very instance passed to Dialog, not
        // a copy.
        Assert.All(received, options => Assert.Same(input, options.MasterData));
        container.WaitForAssertion(() => Assert.Empty(container.FindAll(".ant-modal-open")));
    }

    [Fact]
    public async Task Dialog_hosts_a_form_with_extra_data_through_ExtraFeedbackComponent()
    {
        var (context, _) = PageTests.Host(0);
        using var __ = context;
        var container = context.Render<AntContainer>();
        var extra = new ExpandInputOption<Item, string> { MasterData = new Item { Name = "条目" }, ExtraData1 = "附加" };

        // The same ExpandInputOption type serves as the modal's input and its result type. The
        // rendered text proves that ItemExtraForm saw both MasterData and ExtraData1.
        await container.InvokeAsync(() => context.Get<ModalService>()
            .CreateModal<ExtraFeedbackComponent<ExpandInputOption<Item, string>, ItemExtraForm>, ExpandInputOption<Item, string>, ExpandInputOption<Item, string>>(new ModalOptions(), extra));

        await container.WaitForAssertionAsync(() => Assert.Contains("form of 条目 with 附加", container.Markup));
    }

    [Fact]
    public async Task Drawer_shows_the_option_labels_and_closes_with_the_options_only_when_the_form_submits()
    {
        var (context, _) = PageTests.Host(0);
        using var __ = context;
        var container = context.Render<AntContainer>();
        var page = context.Render<ItemsPage>();
        var input = new Item();
        var closedWith = new TaskCompletionSource<ExpandInputOption<Item>>();

        var drawer = await page.InvokeAsync(() => page.Instance.Drawer(input));
        drawer.OnClosed = async options => closedWith.SetResult(options);
        container.WaitForAssertion(() => Assert.Equal(["取消", "确定"], container.FindAll(".ant-drawer-body button").Select(b => b.TextContent.Trim())));

        // Name is still null, so ItemDrawerForm.SubmitAsync returns false and the drawer stays
        // open.
        container.FindAll(".ant-drawer-body button")[1].Click();
        Assert.Single(container.FindAll(".ant-drawer-open"));

        // The form holds this same instance, so naming it makes SubmitAsync return true and the
        // drawer closes with these options.
        input.Name = "有名称";
        container.FindAll(".ant-drawer-body button")[1].Click();
        Assert.Empty(container.FindAll(".ant-drawer-open"));
        // WaitAsync caps the wait at five seconds, so the test fails instead of hanging if
        // OnClosed never runs.
        Assert.Same(input, (await closedWith.Task.WaitAsync(TimeSpan.FromSeconds(5))).MasterData);
    }
}
