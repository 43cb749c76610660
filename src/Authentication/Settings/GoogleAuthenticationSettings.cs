using Microsoft.AspNetCore.Http;

namespace OrchardCore.Google.Authentication.Settings;

public class GoogleAuthenticationSettings
{
    public string ClientID { get; set; }
    /// <summary>
    /// Holds the data-protected form written through the management API, not the plain secret.
    /// </summary>
    public string ClientSecret { get; set; }

    /// <summary>
    /// The name of the secret, from the OrchardCore.Secrets module, holding the client secret.
    /// </summary>
    public string ClientSecretSecretName { get; set; }

    public PathString CallbackPath { get; set; }
    public bool SaveTokens { get; set; }
}
