/*
 * Carries the view model a client-form search starts from and an optional phone number, which is
 * null when omitted.
 */
using RENRILIO.ViewModel.Abstract;

namespace Assistant.EventArgs
{
    public class FindClientFormEventArgs
    {
        public FindClientFormEventArgs(IViewModel fromViewModel, string phoneNumber = null)
        {
            FromViewModel = fromViewModel;
            PhoneNumber = phoneNumber;
        }

        public string PhoneNumber { get; }

        public IViewModel FromViewModel { get; }
    }
}
