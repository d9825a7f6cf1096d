/*
 * Shows an order's comment and lets the user edit it through a delegate supplied by the caller.
 * After each edit, the comment is stored in or removed from device Preferences under the order id.
 * All bindings are then refreshed so that the title switches between its "add" and "comment"
 * wording.
 */
using System;
using System.Threading.Tasks;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using Microsoft.Maui.Storage;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class EditableCommentItemViewModel : MvxLocalizableItemViewModel
    {
        private readonly long _orderId;
        /// <summary>
        /// Receives the current comment and false, and returns the text that becomes the new
        /// comment.
        /// </summary>
        private readonly Func<string, bool, Task<string>> _editCommentFunc;

        public EditableCommentItemViewModel(long orderId, bool isEditingEnabled, string comment, Func<string, bool, Task<string>> editCommentFunc,
            ILocalizationFacade localizationFacade) : base(
            localizationFacade)
        {
            _orderId = orderId;
            _editCommentFunc = editCommentFunc;
            Comment = comment;
            IsEditingEnabled = isEditingEnabled;

            // The command can run only while IsEditingEnabled is true. That flag is set once in
            // the constructor.
            ShowCommentEditFormCommand =
                new SafeAsyncCommand(ShowCommentEditFormAsync, () => IsEditingEnabled);
        }

        private async Task ShowCommentEditFormAsync()
        {
            // The delegate's result replaces the comment before it is persisted, so the saved
            // value is always the edited one.
            Comment = await _editCommentFunc.Invoke(Comment, false);
            CommentChanged();
        }

        public ISafeAsyncCommand ShowCommentEditFormCommand { get; }

        public string Comment { get; set; }

        public bool IsEmptyComment => string.IsNullOrEmpty(Comment);

        public bool IsEditingEnabled { get; private set; }

        /// <summary>
        /// Follows IsEmptyComment: an empty or null comment shows the "add comment" title.
        /// </summary>
        public string Title => IsEmptyComment ? Strings.OnlineOrderDetailsAddComment : Strings.OnlineOrderCommentTitle;

        /// <summary>
        /// Saves a non-empty comment under the order id as a string key, for example order 42 uses
        /// key "42". The write is skipped when the stored value is already the same. An empty
        /// comment removes the key if one exists.
        /// </summary>
        private void CommentChanged()
        {
            if (Comment.IsNotEmpty() && Comment != Preferences.Get(_orderId.ToString(), string.Empty))
            {
                Preferences.Set(_orderId.ToString(), Comment);
            }
            else if (Comment.IsEmpty() && Preferences.ContainsKey(_orderId.ToString()))
            {
                Preferences.Remove(_orderId.ToString());
            }

            // Title and IsEmptyComment are computed properties, so every property is re-announced.
            RaiseAllPropertiesChanged();
        }
    }
}
