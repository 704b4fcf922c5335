/*
 * Builds a bUnit context whose service collection first gets configuration, AntDesign and
 * authentication registrations. The collection is then handed to ABP, so UIModule registers the
 * rest before the application initializes. The constructor parameters let each test set
 * configuration values, add services and choose the test user's permission claims.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Configuration;
using Oblalix.Web.UI;
using Volo.Abp;
using Volo.Abp.Authorization.Permissions;

namespace Oblalix.Web.UI.Tests;

/// <summary>
/// A bUnit context whose services come from UIModule loaded through ABP, as in an app that hosts the library.
/// </summary>
public class UITestContext : BunitContext
{
    public UITestContext(Dictionary<string, string> settings = null, Action<IServiceCollection> services = null, params string[] permissions)
    {
        // Telemetry is switched off first. Caller settings are added later, so they win on a
        // duplicate key.
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Abp:Telemetry:IsEnabled"] = "false" })
            .AddInMemoryCollection(settings ?? [])
            .Build();
        Services.AddSingleton<IConfiguration>(configuration);
        Services.AddAntDesign();
        Services.AddCascadingAuthenticationState();
        Services.RemoveAll<IAuthorizationService>(); // bUnit's placeholder; the module registers the real one
        Services.AddSingleton<AuthenticationStateProvider>(new UserStateProvider(permissions));
        // The caller's registrations go in before UIModule is created, so the module builds on top
        // of them.
        services?.Invoke(Services);
        Application = AbpApplicationFactory.Create<UIModule>(Services);
        Application.Initialize(Services);
        // Loose mode makes unmocked JavaScript calls return default values instead of failing.
        JSInterop.Mode = JSRuntimeMode.Loose;
        SetRendererInfo(new RendererInfo("Server", true));
    }

    public IAbpApplicationWithExternalServiceProvider Application { get; }

    /// <summary>
    /// Throws when T is not registered.
    /// </summary>
    public T Get<T>() => ((IServiceProvider)Services).GetRequiredService<T>();

    private class UserStateProvider(string[] permissions) : AuthenticationStateProvider
    {
        public override Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            // Each permission becomes a claim of PermissionRequirementHandler.ClaimType, plus a
            // fixed name claim. Because the identity has an authentication type, it counts as
            // authenticated.
            var claims = permissions.Select(p => new Claim(PermissionRequirementHandler.ClaimType, p)).Append(new Claim(ClaimTypes.Name, "tester"));
            return Task.FromResult(new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(claims, "test"))));
        }
    }
}
