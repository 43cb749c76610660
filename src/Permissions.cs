/*
 * Declares the permissions that guard the two Google settings sections; each permission's Name is
 * its field name.
 */
using OrchardCore.Security.Permissions;

namespace OrchardCore.Google;

public static class Permissions
{
    public static readonly Permission ManageGoogleAuthentication = new(nameof(ManageGoogleAuthentication), "Manage Google authentication");
    public static readonly Permission ManageGoogleTagManager = new(nameof(ManageGoogleTagManager), "Manage Google Tag Manager");
}
