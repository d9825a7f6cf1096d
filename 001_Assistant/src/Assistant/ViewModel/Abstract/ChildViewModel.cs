/*
 * Base view model that reacts to connectivity notifications by logging the new value at trace
 * level and raising property-changed for the matching connectivity property, so anything bound to
 * it re-reads the value.
 */
namespace Assistant.ViewModel.Abstract;

using RENRILIO.Localization.ViewModels;
using RENRILIO.EventArgs;
using RENRILIO.Reporting;
using Extensions;

public abstract class ChildViewModel : LanguageChangedAwareViewModel
{
    protected ChildViewModel()
    {
    }

    protected override void OnInternetConnectionChanged(object sender, InternetConnectionChangedEventArgs eventArgs)
    {
        // The null-conditional call logs a null eventArgs as null instead of throwing.
        RenrilioLogger.Trace(GetType(), (nameof(eventArgs), eventArgs?.ToString()));

        // The event args feed only the log; listeners get the new state by reading
        // IsInternetConnected after this notification.
        RaisePropertyChanged(nameof(IsInternetConnected));
    }

    protected override void OnPoorInternetConnectionChanged(object sender, bool isPoorInternetConnection)
    {
        RenrilioLogger.Trace(GetType(), (nameof(isPoorInternetConnection), isPoorInternetConnection.ToString()));

        RaisePropertyChanged(nameof(IsPoorInternetConnection));
    }
}
