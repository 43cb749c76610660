/*
 * Registers the Google services. The authentication startup adds the settings service, an options
 * configurator for GoogleAuthenticationSettings and its settings section, while the tag manager
 * startup adds only its section.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using OrchardCore.Google.Authentication.Services;
using OrchardCore.Google.Authentication.Settings;
using OrchardCore.Google.TagManager.Services;
using OrchardCore.Settings;

namespace OrchardCore.Google;

public sealed class GoogleAuthenticationStartup
{
    public void ConfigureServices(IServiceCollection services)
    {
        services.AddScoped<GoogleAuthenticationService>();
        services.AddTransient<IConfigureOptions<GoogleAuthenticationSettings>, GoogleAuthenticationSettingsConfiguration>();
        // Both startups register ISiteSettingsSectionProvider, and GetServices returns the
        // registrations in the order they were added.
        services.AddScoped<ISiteSettingsSectionProvider, GoogleAuthenticationSettingsSectionProvider>();
    }
}

public sealed class GoogleTagManagerStartup
{
    public void ConfigureServices(IServiceCollection services) =>
        services.AddScoped<ISiteSettingsSectionProvider, GoogleTagManagerSettingsSectionProvider>();
}
