/*
 * Runs the Google settings sections from the console. The arguments become permission claims, and
 * every registered section's descriptor and property descriptions are printed as JSON. After that,
 * each input line names a section and may add a JSON object of new values. The reply is either the
 * errors or the section's current values. The settings store and the release flag outlive the
 * service provider, which is rebuilt after any update that requested a release.
 */
using System.Security.Claims;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using OrchardCore.Environment.Shell;
using OrchardCore.Google;
using OrchardCore.Google.Authentication.Settings;
using OrchardCore.Security.Permissions;
using OrchardCore.Settings;

// Both objects are created once and registered as ready-made instances. Stored settings and the
// release flag therefore survive each rebuild, and disposing the provider does not dispose them.
var siteService = new SiteService();
var shellReleaseManager = new ShellReleaseManager();
var services = BuildServices();
var user = new ClaimsPrincipal(new ClaimsIdentity(args.Select(name => new Claim(Permission.ClaimType, name))));
foreach (var section in services.GetServices<ISiteSettingsSectionProvider>())
{
    Console.WriteLine(JsonSerializer.Serialize(new { section.Descriptor, section.Properties }));
}

while (Console.ReadLine() is { } line)
{
    // Splitting at most once keeps a JSON object that contains spaces whole in request[1]. A bare
    // section name gives one part, so the section is only read.
    var request = line.Split(' ', 2);
    var section = services.GetServices<ISiteSettingsSectionProvider>().FirstOrDefault(section => section.Descriptor.Name == request[0]);
    if (section == null || !section.IsAuthorized(user))
    {
        Console.WriteLine(section == null ? "Not found" : "Forbidden");
        continue;
    }

    var errors = request.Length > 1 ? await section.UpdateAsync(JsonNode.Parse(request[1]).AsObject()) : new Dictionary<string, string>();
    Console.WriteLine(errors.Count > 0 ? JsonSerializer.Serialize(errors) : (await section.GetAsync()).ToJsonString());
    // A section whose descriptor requires a reload sets this flag after storing an update. The
    // provider must be rebuilt because IOptions caches its value per provider, so only a new
    // provider computes the options from the stored settings again.
    if (shellReleaseManager.ReleaseRequested)
    {
        shellReleaseManager.ReleaseRequested = false;
        services.Dispose();
        services = BuildServices();
        Console.WriteLine("Reloaded: " + JsonSerializer.Serialize(services.GetRequiredService<IOptions<GoogleAuthenticationSettings>>().Value));
    }
}

ServiceProvider BuildServices()
{
    var collection = new ServiceCollection().AddLogging().AddLocalization().AddSingleton<ISiteService>(siteService).AddSingleton<IShellReleaseManager>(shellReleaseManager);
    collection.AddDataProtection();
    new GoogleAuthenticationStartup().ConfigureServices(collection);
    new GoogleTagManagerStartup().ConfigureServices(collection);
    return collection.BuildServiceProvider();
}
