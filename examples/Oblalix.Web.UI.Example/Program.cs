using AntDesign;
using Microsoft.AspNetCore.Components.Authorization;
using Oblalix.Web.UI.Example;
using Oblalix.Web.UI.Example.Components;
using Volo.Abp;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAntDesign();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddScoped<AuthenticationStateProvider, SettingsUserStateProvider>();
// The search-engine push names a fixed host: send the named client to the stand-in of the settings.
builder.Services.AddHttpClient("sqd").AddHttpMessageHandler(() => new RedirectHandler(new Uri(builder.Configuration["StandIns:SearchPushUrl"]!)));
var abp = builder.Services.AddApplication<ExampleModule>();

var app = builder.Build();
abp.Initialize(app.Services);

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
