/*
 * Fills the Google authentication options from the tenant's stored settings whenever those options
 * are built. Configure blocks on the asynchronous load, so the service's async calls run
 * synchronously here. The stored settings are copied field by field, and only when every
 * validation result is Success; otherwise the options keep their default values.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Options;
using OrchardCore.Google.Authentication.Settings;

namespace OrchardCore.Google.Authentication.Services;

public sealed class GoogleAuthenticationSettingsConfiguration : IConfigureOptions<GoogleAuthenticationSettings>
{
    private readonly GoogleAuthenticationService _googleAuthenticationService;

    public GoogleAuthenticationSettingsConfiguration(
        GoogleAuthenticationService googleAuthenticationService)
    {
        _googleAuthenticationService = googleAuthenticationService;
    }

    public void Configure(GoogleAuthenticationSettings options)
    {
        // A null result means validation failed, so no stored field reaches the options.
        var configuration = GetGoogleAuthenticationSettingsAsync().GetAwaiter().GetResult();

        if (configuration != null)
        {
            options.CallbackPath = configuration.CallbackPath;
            options.ClientID = configuration.ClientID;
            options.ClientSecret = configuration.ClientSecret;
            options.ClientSecretSecretName = configuration.ClientSecretSecretName;
            options.SaveTokens = configuration.SaveTokens;
        }
    }

    private async Task<GoogleAuthenticationSettings> GetGoogleAuthenticationSettingsAsync()
    {
        var configuration = await _googleAuthenticationService.GetSettingsAsync();
        var validationResults = _googleAuthenticationService.ValidateSettings(configuration);
        // A single failing result rejects the whole settings object.
        if (validationResults.Any(result => result != ValidationResult.Success))
        {
            return null;
        }

        return configuration;
    }
}
