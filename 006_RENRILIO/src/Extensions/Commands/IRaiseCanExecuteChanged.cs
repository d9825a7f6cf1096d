/*
 * Contract for raising CanExecuteChanged on demand, optionally always on the UI thread.
 */
namespace RENRILIO.Commands;

public interface IRaiseCanExecuteChanged
{
    bool ShouldAlwaysRaiseCECOnUserInterfaceThread { get; set; }
    void RaiseCanExecuteChanged();
}
