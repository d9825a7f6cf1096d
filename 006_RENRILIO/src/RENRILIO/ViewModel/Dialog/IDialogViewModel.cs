namespace RENRILIO.ViewModel.Dialog
{
    public interface IDialogViewModel
    {
    }
}
