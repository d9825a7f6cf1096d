using System;
using System.Reactive.Disposables;
using Android.Text;
using Android.Widget;

namespace Assistant.Droid.Extensions
{
    public static class EditTextExtensions
    {
        /// <summary>
        /// Phone keyboard, and the cursor kept at the end of the number while it is typed.
        /// Disposing the result unsubscribes.
        /// </summary>
        public static IDisposable StyleAsPhoneNumberEditTextAndSubscribeToTextChanged(this EditText editText)
        {
            editText.InputType = InputTypes.ClassPhone;
            editText.TextChanged += OnPhoneNumberEditTextChanged;

            return Disposable.Create(() => editText.TextChanged -= OnPhoneNumberEditTextChanged);
        }

        private static void OnPhoneNumberEditTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is EditText editText)
            {
                editText.SetSelection(editText.Length());
            }
        }
    }
}
