/*
 * Dialog that edits an order comment and returns it when it closes. Prepare takes the initial text
 * and a required flag and builds the save command. Saving and closing both hand Comment back
 * through NavigationManager, and a required comment blocks saving until it has non-whitespace
 * text.
 */
using System.Threading.Tasks;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.OnlineOrders
{
    public class OnlineOrderCommentDialogViewModel : PageViewModel<(string Comment, bool IsRequired), string?>
    {
        private string _comment;
        
        public override void Prepare((string Comment, bool IsRequired) parameter)
        {
            // The command must exist before Comment is assigned, because the Comment setter calls
            // RaiseCanExecuteChanged on it.
            SaveCommentCommand = new SafeAsyncCommand(SaveCommentAsync, () => !IsRequired || !IsEmptyComment);

            Comment    = parameter.Comment;
            IsRequired = parameter.IsRequired;
            
            RaiseAllPropertiesChanged();
        }
        
        public string? Comment
        {
            get => _comment;
            set
            {
                // A null assignment is ignored and the previous text stays, though notifications
                // are still raised.
                if (value is not null)
                    _comment = value;
                
                RaiseAllPropertiesChanged();
                SaveCommentCommand.RaiseCanExecuteChanged();
            }
        }

        public string CommentTitle =>
            IsRequired
                ? $"{Resources.Strings.OnlineOrderCommentTitle} *"
                : Resources.Strings.OnlineOrderCommentTitle;

        /// <summary>
        /// False whenever the comment is optional, so whitespace only blocks saving when IsRequired
        /// is true.
        /// </summary>
        public bool IsEmptyComment => IsRequired && string.IsNullOrWhiteSpace(Comment);

        public bool IsRequired { get; private set; }

        public ISafeAsyncCommand SaveCommentCommand { get; private set; }
        
        /// <summary>
        /// Dismissing the dialog takes the same path as saving, so the current comment is still
        /// returned.
        /// </summary>
        protected override Task CloseAsync() => SaveCommentAsync();

        private Task SaveCommentAsync() => NavigationManager.CloseAsync(this, Comment);
    }
}
