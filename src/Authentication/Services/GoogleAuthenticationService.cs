/*
 * Reads the Google authentication settings from the site service and checks them. The check yields
 * one ValidationResult for each missing requirement, lazily, as the caller enumerates the results.
 */
using System.ComponentModel.DataAnnotations;
using OrchardCore.Google.Authentication.Settings;
using OrchardCore.Settings;

namespace OrchardCore.Google.Authentication.Services;

public class GoogleAuthenticationService
{
    private readonly ISiteService _siteService;

    public GoogleAuthenticationService(ISiteService siteService)
    {
        _siteService = siteService;
    }

    public Task<GoogleAuthenticationSettings> GetSettingsAsync() => _siteService.GetSettingsAsync<GoogleAuthenticationSettings>();

    public IEnumerable<ValidationResult> ValidateSettings(GoogleAuthenticationSettings settings)
    {
        if (string.IsNullOrEmpty(settings.ClientID))
        {
            yield return new ValidationResult("ClientID is required");
        }

        // A secret counts as present when either the stored secret or a secret name is set, so
        // settings that carry only a secret name pass. An empty string counts as missing.
        if (string.IsNullOrEmpty(settings.ClientSecret) && string.IsNullOrEmpty(settings.ClientSecretSecretName))
        {
            yield return new ValidationResult("ClientSecret is required");
        }
    }
}
