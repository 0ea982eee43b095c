// Stand-in for the Google Play Store app page (not reachable here): GET /store/apps/details
// (any id) serves the published version it was started with, in the markup the regex of
// Globals.GetAndroidStoreAppVersion reads. Version: first non-option argument, else
// STORE_VERSION, else 1.0.
string? version = null;
for (int i = 0; i < args.Length && version == null; i++)
{
    if (args[i].StartsWith('-'))
    {
        i += args[i].Contains('=') ? 0 : 1;
    }
    else
    {
        version = args[i];
    }
}
version ??= Environment.GetEnvironmentVariable("STORE_VERSION") ?? "1.0";

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

app.MapGet("/store/apps/details", () => Results.Content(
    $"<html><body><div>Current Version</div><span class=\"htlgb\">{version}</span></body></html>",
    "text/html"));

app.Run(builder.Configuration["urls"] ?? "http://127.0.0.1:5056");
