/*
 * Base for pages where the user types a phone number with the +380 prefix. Each edit is checked
 * against a prefix pattern that allows partial input, and CanProceed and ProceedCommand are
 * enabled only when exactly nine digits follow the prefix. Subclasses supply ProceedAsync, and the
 * error reason drives the displayed error text.
 */
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.ViewModel.Enums;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using System.Text.RegularExpressions;

namespace Assistant.ViewModel.Abstract
{
    public abstract class PhoneNumberPageViewModel : PageViewModel<string>
    {
        /// <summary>
        /// Partial match used while typing: the prefix plus up to nine digits, so "+380" and
        /// "+38050" are accepted but "+38" or any letter is not.
        /// </summary>
        private const string PhoneNumberPattern = @"^\+380\d{0,9}$";
        /// <summary>
        /// Complete number: the prefix followed by exactly nine digits, for example
        /// "+380501234567".
        /// </summary>
        private const string FullPhoneNumberPattern = @"^\+380\d{9}$";
        
        /// <summary>
        /// The field starts with the prefix, so the first edit already matches the partial pattern.
        /// </summary>
        private string _phoneNumber = "+380";

        private LoginError? _loginErrorReason;

        public PhoneNumberPageViewModel(IUserContext userContext, IDialog dialog)
        {
            UserContext = userContext;
            Dialog = dialog;

            Regex = new Regex(PhoneNumberPattern);
            FullNumberRegex = new Regex(FullPhoneNumberPattern);

            // The can-execute check reads CanProceed, which is re-evaluated when a valid edit
            // raises RaiseCanExecuteChanged.
            ProceedCommand = new SafeAsyncCommand(ProceedAsync, () => CanProceed, false);
        }

        public ISafeAsyncCommand ProceedCommand { get; }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                // A non-matching value is dropped and the old number kept. PropertyChanged is
                // still raised below so the bound field shows the stored value again.
                if (Regex.IsMatch(value))
                {
                    _phoneNumber = value;
                    // An accepted edit clears any earlier error.
                    PhoneNumberErrorReason = null;
                    ((IRaiseCanExecuteChanged) ProceedCommand).RaiseCanExecuteChanged();
                }
                
                RaisePropertyChanged(nameof(CanProceed));
                RaisePropertyChanged();
            }
        }

        public LoginError? PhoneNumberErrorReason
        {
            get => _loginErrorReason;
            set
            {
                SetProperty(ref _loginErrorReason, value);
                // The text is derived from the reason, so it is re-raised with it.
                RaisePropertyChanged(nameof(PhoneNumberErrorText));
            }
        }

        public string? PhoneNumberErrorText =>
            PhoneNumberErrorReason?.GetDescription();

        protected IDialog Dialog { get; }

        protected IUserContext UserContext { get; }

        protected Regex Regex { get; }

        protected Regex FullNumberRegex { get; }

        public override void Prepare(string phoneNumber)
        {
            // Prepare writes the field directly, with no pattern check and no change notification.
            _phoneNumber = phoneNumber;
        }

        public virtual bool CanProceed => FullNumberRegex.IsMatch(PhoneNumber);

        protected abstract Task ProceedAsync();
    }
}
