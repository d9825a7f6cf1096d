/*
 * Property-change helpers: a setter that updates a backing field and raises PropertyChanged only
 * when the value really changes, and a subscription that runs an action for one property and
 * returns a disposable that unsubscribes it.
 */
using System.ComponentModel;
using System.Reactive.Disposables;

namespace RENRILIO.Extensions;

public static class NotifyPropertyChangedExtensions
{
    public static bool SetProperty<T>(object sender, ref T storage, T value, string propertyName,
        PropertyChangedEventHandler propertyChanged)
    {
        // Equal values return false and raise nothing, so repeated sets of the same value send no
        // notification.
        if (EqualityComparer<T>.Default.Equals(storage, value))
            return false;

        storage = value;
        propertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        return true;
    }

    /// <summary>
    /// Calls <paramref name="action"/> whenever <paramref name="propertyName"/> (or all properties) of
    /// <paramref name="source"/> change; disposing the result stops it.
    /// </summary>
    public static IDisposable SubscribeToPropertyChanged(this INotifyPropertyChanged source, string propertyName, Action action)
    {
        if (source is null)
            return Disposable.Empty;

        void OnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // The exact name is compared ordinally and case-sensitively; null or empty names also
            // match.
            if (string.IsNullOrEmpty(eventArgs.PropertyName) || eventArgs.PropertyName == propertyName)
                action();
        }

        source.PropertyChanged += OnPropertyChanged;
        // The local function is one delegate instance, so removal detaches exactly the handler
        // that was added.
        return Disposable.Create(() => source.PropertyChanged -= OnPropertyChanged);
    }
}
