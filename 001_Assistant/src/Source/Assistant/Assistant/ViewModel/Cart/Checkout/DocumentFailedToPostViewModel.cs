/*
 * Shows a failure page for a document. Prepare takes a display name and the failed operation
 * (create, edit or post) and upper-cases the name; Title and Description pick the matching
 * resource strings for that operation. Closing the page completes it with true.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Cart.Checkout
{
    public class DocumentFailedToPostViewModel : PageViewModel<(string, DocumentFailedOperation), bool>
    {
        private DocumentFailedOperation _documentFailedOperation;

        private string _documentNumber = null!;
        public string DocumentNumber
        {
            get => _documentNumber;
            set => SetProperty(ref _documentNumber, value);
        }

        /// <summary>
        /// An operation value other than the three handled cases throws ArgumentOutOfRangeException
        /// when Title or Description is read.
        /// </summary>
        public string Title =>
            _documentFailedOperation switch
            {
                DocumentFailedOperation.Create => Resources.Strings.DocumentFailedToCreateTitleText,
                DocumentFailedOperation.Edit => Resources.Strings.DocumentFailedToUpdateTitleText,
                DocumentFailedOperation.Post => Resources.Strings.DocumentFailedToPostTitleText,
                _ => throw new ArgumentOutOfRangeException()
            };

        public string Description =>
            _documentFailedOperation switch
            {
                DocumentFailedOperation.Create => Resources.Strings.DocumentFailedToCreateDescriptionText,
                DocumentFailedOperation.Edit => Resources.Strings.DocumentFailedToUpdateDescriptionText,
                DocumentFailedOperation.Post => Resources.Strings.DocumentFailedToPostDescriptionText,
                _ => throw new ArgumentOutOfRangeException()
            };

        public override void Prepare((string, DocumentFailedOperation) parameter)
        {
            DocumentNumber = parameter.Item1.ToUpper();
            _documentFailedOperation = parameter.Item2;
        }

        protected override Task CloseAsync()
        {
            // Sets the page result to true before the base close runs, so a caller awaiting this
            // page receives true. The null-conditional skips this when there is no completion
            // source.
            CloseCompletionSource?.SetResult(true);
            return base.CloseAsync();
        }
    }
}
