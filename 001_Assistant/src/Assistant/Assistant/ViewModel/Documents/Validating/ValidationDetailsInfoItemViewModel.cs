/*
 * Header item for the validation details list. It pairs a fixed localized title with the message
 * passed in, which the details page fills with its description.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Documents.Validating
{
    public class ValidationDetailsInfoItemViewModel : MvxItemViewModel
    {
        public ValidationDetailsInfoItemViewModel(string message)
            => Message = message;

        public string Title => Resources.Strings.DocumentsValidationPayAttention;

        public string Message { get; }
    }
}
