// Stand-in for the host's release manager: a release makes the host rebuild the tenant's services.
namespace OrchardCore.Environment.Shell;

public interface IShellReleaseManager
{
    void RequestRelease();
}

public class ShellReleaseManager : IShellReleaseManager
{
    public bool ReleaseRequested { get; set; }

    public void RequestRelease() => ReleaseRequested = true;
}
