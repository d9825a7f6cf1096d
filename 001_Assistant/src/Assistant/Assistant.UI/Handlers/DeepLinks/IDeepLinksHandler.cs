/*
 * Handles a url as a deep link, optionally with custom arguments, clearing the navigation stack by
 * default and returning a bool.
 */
using Assistant.EventArgs.DeepLinks;

namespace Assistant.Handlers.DeepLinks;

public interface IDeepLinksHandler
{
    Task<bool> HandleAsync(string url, bool shouldClearStack = true);

    Task<bool> HandleAsync(string url, DeepLinksCustomArgs customArgs, bool shouldClearStack = true);
}
