/*
 * Waits for a set of types to be registered in the IoC provider. Types are checked one after
 * another, each blocking up to three seconds, and the result is true only when every wait was
 * signalled; an empty list gives true.
 */
using RENRILIO.IoC.Abstract;

namespace Assistant.Extensions;

public static class IMvxIoCProviderExtensions
{
    private const int SecondsTimeoutDelay = 3;

    public static bool EnsureWhenAllRegistered(this IIoCProvider ioCProvider, params Type[] types)
    {
        var list = new List<bool>();

        foreach (var type in types) {

            var autoEvent = new AutoResetEvent(false);
            ioCProvider.CallbackWhenRegistered(type, () => autoEvent.Set());
            var isRegistered = autoEvent.WaitOne(TimeSpan.FromSeconds(SecondsTimeoutDelay), false);
            list.Add(isRegistered);
        }

        return list.All(result => result);
    }
}
