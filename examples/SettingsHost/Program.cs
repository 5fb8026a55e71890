// The shortest host of SettingsComponent: a Blazor Web App with interactive server rendering.
// Usage: dotnet run --project examples/SettingsHost -- --urls http://localhost:5080
using MudBlazor.Services;
using SettingsHost;

var builder = WebApplication.CreateBuilder(args);
// blazor.web.js comes from the framework's static web assets, which only Development serves unasked.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMudServices();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
