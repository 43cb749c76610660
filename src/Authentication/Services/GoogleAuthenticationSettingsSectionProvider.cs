/*
 * Publishes the tenant's Google login settings as the "google-authentication" section of the
 * management API. It maps four API property names onto GoogleAuthenticationSettings fields. The
 * base SiteSettingsSectionProvider receives the site service, the shell release manager and the
 * localizer. Describe registers each property with a getter and a setter lambda, and
 * ManagePermission names the permission that guards the section.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.Localization;
using OrchardCore.Environment.Shell;
using OrchardCore.Google.Authentication.Settings;
using OrchardCore.Security.Permissions;
using OrchardCore.Settings;

namespace OrchardCore.Google.Authentication.Services;

/// <summary>
/// Exposes the tenant Google authentication settings to the management API.
/// </summary>
internal sealed class GoogleAuthenticationSettingsSectionProvider : SiteSettingsSectionProvider<GoogleAuthenticationSettings>
{
    /// <summary>
    /// Used only for the client secret, so the secret is held in protected form.
    /// </summary>
    private readonly IDataProtector _protector;

    /// <summary>
    /// RequiresReload is set because these settings are copied into the authentication options when
    /// those options are configured.
    /// </summary>
    public override SiteSettingsSectionDescriptor Descriptor { get; } = new()
    {
        Name = "google-authentication",
        DisplayName = "Google authentication",
        FeatureId = "OrchardCore.Google.GoogleAuthentication",
        Description = "Tenant Google login. Omitted fields retain their values. clientSecret is write-only; clearClientSecret removes it. Referencing a secret of the Secrets module is done from the admin page; a new clientSecret replaces such a reference.",
        RequiresHttps = true,
        RequiresReload = true,
    };

    public GoogleAuthenticationSettingsSectionProvider(
        IDataProtectionProvider dataProtectionProvider,
        ISiteService siteService,
        IShellReleaseManager shellReleaseManager,
        IStringLocalizer<ISiteSettingsSectionProvider> localizer)
        : base(siteService, shellReleaseManager, localizer)
    {
        // Data protection can only unprotect a payload with a protector created from the same
        // purpose string. Changing this string would leave previously stored secrets unreadable.
        _protector = dataProtectionProvider.CreateProtector("OrchardCore.Google.GoogleAuthentication");
    }

    protected override Permission ManagePermission => Permissions.ManageGoogleAuthentication;

    protected override void Describe(SiteSettingsSectionProperties<GoogleAuthenticationSettings> properties)
    {
        properties.String(
            "clientId",
            "The OAuth client identifier.",
            settings => settings.ClientID,
            (settings, value) => settings.ClientID = value);

        // The helper receives both the secret accessors and the Secrets-module name accessors, so
        // it can handle a raw secret and a named secret reference in one property.
        properties.ProtectedSecret(
            "clientSecret",
            "The OAuth client secret.",
            _protector,
            settings => settings.ClientSecret,
            (settings, value) => settings.ClientSecret = value,
            settings => settings.ClientSecretSecretName,
            (settings, value) => settings.ClientSecretSecretName = value);

        // The value is stored in a PathString, not a plain string.
        properties.CallbackPath(
            "callbackPath",
            "The request path the provider redirects to, or null for the default one.",
            settings => settings.CallbackPath,
            (settings, value) => settings.CallbackPath = value);

        properties.Boolean(
            "saveTokens",
            "Whether to store the access and refresh tokens after a login.",
            settings => settings.SaveTokens,
            (settings, value) => settings.SaveTokens = value);
    }
}
