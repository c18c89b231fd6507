using CyraNia.Blazor.Example.Components;

var builder = WebApplication.CreateBuilder(args);
// The components' scripts are static web assets of CyraNia.Blazor.UI, served from the build output in any environment.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
