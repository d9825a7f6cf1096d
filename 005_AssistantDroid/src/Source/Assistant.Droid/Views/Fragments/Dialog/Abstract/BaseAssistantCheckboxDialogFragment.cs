using Assistant.ViewModel.Dialog.Abstract;

namespace Assistant.Droid.Views.Fragments.Dialog.Abstract
{
    public class BaseAssistantCheckboxDialogFragment<TViewModel> : BaseAssistantCheckboxDialogFragment<TViewModel, bool> where TViewModel : BaseSelectablePropertyDialogViewModel<bool>
    {
    }
}
