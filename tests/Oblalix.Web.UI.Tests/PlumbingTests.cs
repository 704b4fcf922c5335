/*
 * Feeds exceptions through ItemsPage.Run, which wraps TryCatchAsync, then reads the message shown
 * in the AntContainer or the address navigated to. Failures pairs each exception with the text
 * expected in the markup. A remote 401 is checked separately because it navigates to the login
 * page instead of showing a message.
 */
using System.ComponentModel.DataAnnotations;
using Polly.Timeout;
using Volo.Abp;
using Volo.Abp.Authorization;
using Volo.Abp.Http.Client;
using Volo.Abp.Validation;

namespace Oblalix.Web.UI.Tests;

/// <summary>
/// What every page gets from AppComponentBasic: TryCatchAsync's messages, the login redirect, breadcrumbs.
/// </summary>
public class PlumbingTests
{
    /// <summary>
    /// Validation results are joined with "~". Remote call errors are told apart by status code,
    /// and an unlisted code such as 418 shows a general text, "~", then the exception message. An
    /// exception of any other kind shows a prefix, then its message followed by its inner
    /// exception's message.
    /// </summary>
    public static TheoryData<Exception, string> Failures => new()
    {
        { new AbpValidationException("invalid", [new ValidationResult("名称必填"), new ValidationResult("数量无效")]), "名称必填~数量无效" },
        { new UserFriendlyException("友好提示"), "友好提示" },
        { new BusinessException(message: "业务失败"), "业务失败" },
        { new TimeoutRejectedException(), "服务长时间没反应,请求取消!" },
        { new AbpAuthorizationException("Items.Delete"), "功能未授权Items.Delete" },
        { new AbpRemoteCallException("forbidden", 403), "没有访问接口的权限!" },
        { new AbpRemoteCallException("bad", 400), "输入参数无效!" },
        { new AbpRemoteCallException("missing", 404), "远程服务无法访问!" },
        { new AbpRemoteCallException("failed", 500), "远程服务异常!" },
        { new AbpRemoteCallException("teapot", 418), "远程服务访问~teapot" },
        { new InvalidOperationException("外层", new Exception("内层")), "异常 : 外层内层" },
    };

    [Theory]
    [MemberData(nameof(Failures))]
    public void Each_kind_of_exception_shows_its_own_message(Exception failure, string message)
    {
        var (context, _) = PageTests.Host(0);
        using var __ = context;
        var messages = context.Render<AntContainer>();
        var page = context.Render<ItemsPage>();

        // Not awaited; WaitForAssertion polls the markup until the message shows.
        _ = page.InvokeAsync(() => page.Instance.Run(() => throw failure));

        messages.WaitForAssertion(() => Assert.Contains(message, messages.Markup));
    }

    [Fact]
    public void A_remote_401_sends_to_the_login_page_with_the_current_address()
    {
        var (context, _) = PageTests.Host(0);
        using var __ = context;
        var navigation = context.Get<NavigationManager>();
        navigation.NavigateTo("items?index=2");
        var page = context.Render<ItemsPage>();

        _ = page.InvokeAsync(() => page.Instance.Run(() => throw new AbpRemoteCallException("unauthorized", 401)));

        // The full current address, URL-encoded, becomes returnUrl on the account/login path.
        page.WaitForAssertion(() => Assert.Equal("http://localhost/account/login?returnUrl=http%3A%2F%2Flocalhost%2Fitems%3Findex%3D2", navigation.Uri));
    }

    [Fact]
    public void List_page_builds_its_breadcrumbs_from_home_and_its_subtitle()
    {
        var (context, _) = PageTests.Host(0);
        using var __ = context;

        var page = context.Render<ItemsPage>();

        // Home comes first with the root URL, and the page's SubTitle comes last with no URL.
        Assert.Equal([("首页", "/"), ("条目", null)], page.Instance.Breadcrumbs.Select(b => (b.Text, b.Url)));
    }
}
