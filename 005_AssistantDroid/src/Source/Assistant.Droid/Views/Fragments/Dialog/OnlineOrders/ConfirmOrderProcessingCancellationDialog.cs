/*
 * Confirmation dialog for cancelling order processing. It takes the checkbox-and-two-buttons
 * layout with a bool parameter, is presented as an MvvmCross dialog fragment and registers under
 * its class name for Java. Its only change is to swap in the wait icon as its image.
 */
using Android.Runtime;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Assistant.Droid.Views.Fragments.Dialog.Abstract;
using Assistant.ViewModel.Dialog.OnlineOrders;

namespace Assistant.Droid.Views.Fragments.Dialog.OnlineOrders
{
    [MvxDialogFragmentPresentation]
    [Register(nameof(ConfirmOrderProcessingCancellationDialog))]
    public class ConfirmOrderProcessingCancellationDialog : BaseAssistantCheckboxDialogFragment<ConfirmOrderProcessingCancellationDialogViewModel>
    {
        protected override int ImageResource => Resource.Drawable.ic_dialog_wait;
    }
}
