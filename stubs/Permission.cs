// Stand-in for the host's permission: a caller holds it as a claim of ClaimType whose value is its Name.
namespace OrchardCore.Security.Permissions;

public record Permission(string Name, string Description)
{
    public const string ClaimType = "Permission";
}
