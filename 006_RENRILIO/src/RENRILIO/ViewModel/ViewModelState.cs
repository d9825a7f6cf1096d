/*
 * Lifecycle and activity states a view model can be in; Default is the zero value.
 */
namespace RENRILIO.ViewModel
{
    public enum ViewModelState
    {
        Default,
        Normal,
        Idle,
        FirstAppearing,
        Loading,
        Loaded,
        Refreshing,
        Busy,
        InProcess,
        Closing,
        Closed
    }
}
