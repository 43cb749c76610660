// Stand-in for the host's secret input view model.
namespace OrchardCore.Secrets;

public class SecretInputViewModel
{
}
