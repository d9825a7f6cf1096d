/*
 * App-level checks: onboarding flag, base url, remote config fetch-and-activate (optionally
 * forced), and version support.
 */
using System.Threading.Tasks;

namespace Assistant.Managers;

public interface IAppManager
{
    bool ShouldDisplayOnboarding { get; }

    string GetBaseUrlString();

    Task<bool> FetchAndActivateRemoteConfigProviderAsync(bool forceFetch);

    Task<bool> CheckIsVersionSupportedAsync();
}
