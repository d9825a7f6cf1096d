/*
 * Phone number input row that inflates a code label and a number field into itself, and swaps its
 * own background between a normal and a selected drawable as the number field gains or loses
 * focus. Every constructor runs Init. Init sets the normal background, inflates the layout, looks
 * up both child views, writes a fixed prefix into the code label and weakly subscribes to the
 * field's focus changes. Dispose releases that subscription.
 */
using System;

using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using MvvmCross.Platforms.Android.WeakSubscription;

namespace Assistant.Droid.Views.Controls
{
    [Register("assistant.AssistantPhoneView")]
    public class AssistantPhoneView : LinearLayout
    {
        /// <summary>
        /// Token returned by the weak focus subscription. It is kept so Dispose can detach the
        /// handler, and it is nulled there so a second Dispose finds nothing to release.
        /// </summary>
        private IDisposable _phoneNumberEditTextFocusChangedSubscription;

        protected AssistantPhoneView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public AssistantPhoneView(Context context) : base(context)
        {
            Init();
        }

        public AssistantPhoneView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public AssistantPhoneView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public AssistantPhoneView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        public TextView PhoneCodeTextView { get; private set; }
        public EditText PhoneNumberEditText { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _phoneNumberEditTextFocusChangedSubscription?.Dispose();
                _phoneNumberEditTextFocusChangedSubscription = null;
            }
            base.Dispose(disposing);
        }

        private void Init()
        {
            Background = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.phone_edit_field_bg, null);

            // Inflate attaches the layout's views under this view, so the FindViewById lookups
            // below must come after it or they find nothing.
            Inflate(Context, Resource.Layout.phone_edit_field, this);

            PhoneCodeTextView = FindViewById<TextView>(Resource.Id.phone_code_text_view);
            PhoneNumberEditText = FindViewById<EditText>(Resource.Id.phone_number_edit_text);

            // The prefix is a fixed literal here and is not taken from attributes or settings.
            PhoneCodeTextView.Text = "+380";

            // A weak subscription means the field's event does not keep this view alive. The
            // returned token is the only handle for unsubscribing.
            _phoneNumberEditTextFocusChangedSubscription = PhoneNumberEditText.WeakSubscribe<EditText, View.FocusChangeEventArgs>(nameof(PhoneNumberEditText.FocusChange), OnPhoneNumberEditTextFocusChange);
        }

        private void OnPhoneNumberEditTextFocusChange(object sender, Android.Views.View.FocusChangeEventArgs e)
        {
            // Focused picks the selected background and unfocused picks the normal one, which is
            // the same drawable Init applies.
            int drawableId = e.HasFocus ? Resource.Drawable.phone_edit_field_bg_selected : Resource.Drawable.phone_edit_field_bg;
            Background = ResourcesCompat.GetDrawable(Resources, drawableId, null);
        }
    }
}
