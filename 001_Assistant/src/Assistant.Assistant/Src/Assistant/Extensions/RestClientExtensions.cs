using Assistant.Exceptions;
using Assistant.Managers;
using Assistant.Rest;
using RENRILIO.IoC.Abstract;
using RENRILIO.Reporting;
using RENRILIO.Rest;

namespace Assistant.Extensions;

public static class RestClientExtensions
{
    /// <summary>
    /// Sets the base URI of the app's REST client from remote config. It returns early for other
    /// client types or when a URI is already set and forceFetch is false.
    /// </summary>
    public static async Task EnsureInitializedAsync(this IRestClient restClient, Type callerMemberType, bool forceFetch = false)
    {
        if (restClient is not AssistantRestClient assistantRestClient)
        {
            return;
        }

        if (!forceFetch && assistantRestClient.BaseUri is not null)
        {
            return;
        }

        var appManager = BaseCompositionRoot.Container.Resolve<IAppManager>();
        var result = appManager is not null && await appManager.FetchAndActivateRemoteConfigProviderAsync(forceFetch);

        // A failed fetch is only logged, and execution goes on to read whatever base URL the app
        // manager returns. A null app manager also lands here and then throws below.
        if (!result)
        {
            var remoteConfigFetchAndActivateException = new RemoteConfigFetchFailedException("Remote config fetch and activate failed");
            RenrilioLogger.Error(callerMemberType, remoteConfigFetchAndActivateException.Message, remoteConfigFetchAndActivateException);
        }

        var baseUrlString = appManager?.GetBaseUrlString();

        if (string.IsNullOrWhiteSpace(baseUrlString))
        {
            throw new RemoteConfigFetchFailedException("Remote config base url is empty");
        }

        // new Uri throws UriFormatException when the configured string is not a valid absolute
        // URI.
        assistantRestClient.BaseUri = new Uri(baseUrlString);
    }
}
