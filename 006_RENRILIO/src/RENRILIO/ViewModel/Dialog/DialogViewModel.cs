/*
 * Page view model marked as a dialog; adds no behaviour of its own.
 */
using RENRILIO.ViewModel.Abstract;

namespace RENRILIO.ViewModel.Dialog
{
    public abstract class DialogViewModel : PageViewModel, IDialogViewModel
    {
        protected DialogViewModel()
        {
        }
    }
}
