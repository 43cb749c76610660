// Stand-in for the host's remote management API: the typed properties that a settings section describes.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Http;

namespace OrchardCore.Settings;

public class SiteSettingsSectionProperties<TSettings>
{
    // Write throws on a value of another kind; a null Read marks a write-only one.
    internal Dictionary<string, (string Description, Func<TSettings, JsonNode> Read, Action<TSettings, JsonNode> Write)> All { get; } = [];

    internal SiteSettingsSectionProperties(Action<SiteSettingsSectionProperties<TSettings>> describe) => describe(this);

    public void String(string name, string description, Func<TSettings, string> get, Action<TSettings, string> set) =>
        All[name] = (description, settings => get(settings), (settings, value) => set(settings, (string)value));

    public void Boolean(string name, string description, Func<TSettings, bool> get, Action<TSettings, bool> set) =>
        All[name] = (description, settings => get(settings), (settings, value) => set(settings, (bool)value));

    public void CallbackPath(string name, string description, Func<TSettings, PathString> get, Action<TSettings, PathString> set) =>
        All[name] = (description, settings => get(settings).HasValue ? get(settings).Value : null, (settings, value) => set(settings, new PathString((string)value)));

    public void ProtectedSecret(string name, string description, IDataProtector protector,
        Func<TSettings, string> getSecret, Action<TSettings, string> setSecret,
        Func<TSettings, string> getSecretName, Action<TSettings, string> setSecretName)
    {
        All[name] = (description, settings => !string.IsNullOrEmpty(getSecret(settings)) || !string.IsNullOrEmpty(getSecretName(settings)), (settings, value) =>
        {
            setSecret(settings, protector.Protect((string)value));
            setSecretName(settings, null);
        });
        All["clear" + char.ToUpper(name[0]) + name[1..]] = ("true removes " + name, null, (settings, value) =>
        {
            if ((bool)value)
            {
                setSecret(settings, null);
                setSecretName(settings, null);
            }
        });
    }
}
