/*
 * Holds the tag manager's only setting, the container ID.
 */
namespace OrchardCore.Google.TagManager.Settings;

public class GoogleTagManagerSettings
{
    public string ContainerID { get; set; }
}
