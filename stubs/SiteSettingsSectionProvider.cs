// Stand-in for the host's remote management API: a settings section that it lists, reads and updates.
using System.Security.Claims;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Localization;
using OrchardCore.Environment.Shell;
using OrchardCore.Security.Permissions;

namespace OrchardCore.Settings;

public interface ISiteSettingsSectionProvider
{
    SiteSettingsSectionDescriptor Descriptor { get; }
    IDictionary<string, string> Properties { get; }
    bool IsAuthorized(ClaimsPrincipal user);
    Task<JsonObject> GetAsync();
    Task<IDictionary<string, string>> UpdateAsync(JsonObject values);
}

public class SiteSettingsSectionDescriptor
{
    public string Name { get; init; }
    public string DisplayName { get; init; }
    public string FeatureId { get; init; }
    public string Description { get; init; }
    public bool RequiresHttps { get; init; }
    public bool RequiresReload { get; init; }
}

public abstract class SiteSettingsSectionProvider<TSettings> : ISiteSettingsSectionProvider where TSettings : new()
{
    private readonly ISiteService _siteService;
    private readonly IShellReleaseManager _shellReleaseManager;
    private readonly IStringLocalizer S;
    private SiteSettingsSectionProperties<TSettings> _properties;

    protected SiteSettingsSectionProvider(ISiteService siteService, IShellReleaseManager shellReleaseManager, IStringLocalizer<ISiteSettingsSectionProvider> localizer)
    {
        _siteService = siteService;
        _shellReleaseManager = shellReleaseManager;
        S = localizer;
    }

    public abstract SiteSettingsSectionDescriptor Descriptor { get; }

    protected abstract Permission ManagePermission { get; }

    protected abstract void Describe(SiteSettingsSectionProperties<TSettings> properties);

    // Described on first use, once the derived constructor has run.
    private SiteSettingsSectionProperties<TSettings> Described => _properties ??= new(Describe);

    public IDictionary<string, string> Properties => Described.All.ToDictionary(property => property.Key, property => property.Value.Description);

    public bool IsAuthorized(ClaimsPrincipal user) => user.HasClaim(Permission.ClaimType, ManagePermission.Name);

    public async Task<JsonObject> GetAsync()
    {
        var settings = await _siteService.GetSettingsAsync<TSettings>();
        return new(Described.All.Where(property => property.Value.Read != null).Select(property => KeyValuePair.Create(property.Key, property.Value.Read(settings))));
    }

    public async Task<IDictionary<string, string>> UpdateAsync(JsonObject values)
    {
        var settings = await _siteService.GetSettingsAsync<TSettings>();
        var errors = new Dictionary<string, string>();
        foreach (var (name, value) in values)
        {
            try
            {
                Described.All[name].Write(settings, value);
            }
            catch
            {
                errors[name] = S["No property {0} takes this value.", name];
            }
        }

        if (errors.Count == 0)
        {
            await _siteService.UpdateSettingsAsync(settings);
            if (Descriptor.RequiresReload)
            {
                _shellReleaseManager.RequestRelease();
            }
        }

        return errors;
    }
}
