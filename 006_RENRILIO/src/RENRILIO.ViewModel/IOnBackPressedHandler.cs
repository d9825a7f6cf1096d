/*
 * A contract for reacting to a back press, with a boolean result for the caller.
 */
namespace RENRILIO.ViewModel;

public interface IOnBackPressedHandler
{
    bool OnBackPressed();
}
