namespace RENRILIO.ViewModel.Dialog.NavigationArgs
{
    public interface IDialogNavigationArgs
    {
    }
}
