// Stand-in for the host's site settings store, kept in memory; it hands out copies, so a change counts once updated.
using System.Reflection;

namespace OrchardCore.Settings;

public interface ISiteService
{
    Task<T> GetSettingsAsync<T>() where T : new();
    Task UpdateSettingsAsync<T>(T settings);
}

public class SiteService : ISiteService
{
    private static readonly MethodInfo _copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    private readonly Dictionary<Type, object> _settings = [];

    public Task<T> GetSettingsAsync<T>() where T : new() =>
        Task.FromResult(_settings.TryGetValue(typeof(T), out var settings) ? (T)_copy.Invoke(settings, null) : new T());

    public Task UpdateSettingsAsync<T>(T settings)
    {
        _settings[typeof(T)] = settings;
        return Task.CompletedTask;
    }
}
