/*
 * Arguments for the generic error dialog: a title, a caption for the confirmation button, and the
 * command to run on confirm.
 */
using RENRILIO.Commands;
using RENRILIO.Extensions;

namespace RENRILIO.ViewModel.Dialog.NavigationArgs
{
    public class SomethingWentWrongDialogNavigationArgs : IDialogNavigationArgs
    {
        /// <summary>
        /// These defaults apply when the caller leaves out the title or the caption.
        /// </summary>
        private const string DefaultTitle = "Вибачте, щось пішло не так...";
        private const string DefaultConfirmationTitle = "Зрозуміло";
        
        public SomethingWentWrongDialogNavigationArgs(ISafeCommand confirmationCommand, 
            string title = DefaultTitle,
            string confirmationTitle = DefaultConfirmationTitle)
        {
            // Stored as given; the dialog view model checks it for null before running it.
            ConfirmationCommand = confirmationCommand;
            Title = title;
            ConfirmationTitle = confirmationTitle;
        }

        public string Title { get; }
        
        public ISafeCommand ConfirmationCommand { get; }
        
        public string ConfirmationTitle { get; }

        /// <summary>
        /// Logs the two texts only and leaves out the command.
        /// </summary>
        public override string ToString()
        {
            return new[]
            {
                ("Title", Title),
                ("ConfirmationTitle", ConfirmationTitle)
            }.ToDebugString();
        }
    }
}
