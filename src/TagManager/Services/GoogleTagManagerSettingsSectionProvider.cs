/*
 * Publishes the tenant's Google Tag Manager container identifier as the "google-tag-manager"
 * section of the management API. Describe exposes a single string property. The base
 * SiteSettingsSectionProvider handles the site service, the shell release manager and the
 * localizer, and ManagePermission names the permission that guards the section.
 */
using Microsoft.Extensions.Localization;
using OrchardCore.Environment.Shell;
using OrchardCore.Google.TagManager.Settings;
using OrchardCore.Security.Permissions;
using OrchardCore.Settings;

namespace OrchardCore.Google.TagManager.Services;

/// <summary>
/// Exposes the tenant Google Tag Manager settings to the management API.
/// </summary>
internal sealed class GoogleTagManagerSettingsSectionProvider : SiteSettingsSectionProvider<GoogleTagManagerSettings>
{
    /// <summary>
    /// Unlike the authentication section, this descriptor sets neither RequiresHttps nor
    /// RequiresReload.
    /// </summary>
    public override SiteSettingsSectionDescriptor Descriptor { get; } = new()
    {
        Name = "google-tag-manager",
        DisplayName = "Google Tag Manager",
        FeatureId = "OrchardCore.Google.TagManager",
        Description = "Tenant Google Tag Manager container identifier.",
    };

    public GoogleTagManagerSettingsSectionProvider(
        ISiteService siteService,
        IShellReleaseManager shellReleaseManager,
        IStringLocalizer<ISiteSettingsSectionProvider> localizer)
        : base(siteService, shellReleaseManager, localizer)
    {
    }

    protected override Permission ManagePermission => Permissions.ManageGoogleTagManager;

    protected override void Describe(SiteSettingsSectionProperties<GoogleTagManagerSettings> properties)
    {
        // The API name "containerId" maps to the ContainerID field.
        properties.String(
            "containerId",
            "The Google Tag Manager container identifier.",
            settings => settings.ContainerID,
            (settings, value) => settings.ContainerID = value);
    }
}
