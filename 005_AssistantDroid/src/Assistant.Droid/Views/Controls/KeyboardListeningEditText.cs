/*
 * Text field that drops its focus when the Back key reaches it ahead of the soft keyboard, or when
 * Enter is pressed. It then hands the event on to the normal EditText handling, so these key
 * events are observed here but never consumed.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Assistant.Droid.Views.Controls
{
    [Register(nameof(KeyboardListeningEditText))]
    public class KeyboardListeningEditText : EditText
    {
        public KeyboardListeningEditText(Context context)
            : base(context) { }

        public KeyboardListeningEditText(Context context, IAttributeSet? attrs)
            : base(context, attrs) { }

        public KeyboardListeningEditText(Context context, IAttributeSet? attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr) { }

        public KeyboardListeningEditText(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected KeyboardListeningEditText(nint javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }


        /// <summary>
        /// This runs before the input method gets the key. The event's own KeyCode is tested rather
        /// than the keyCode argument, and Back arrives here for both press and release, so focus
        /// may be cleared twice.
        /// </summary>
        public override bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent? e)
        {
            if (e is { KeyCode: Keycode.Back })
            {
                ClearFocus();
            }

            return base.OnKeyPreIme(keyCode, e);
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent? e)
        {
            if (e is { KeyCode: Keycode.Enter })
            {
                ClearFocus();
            }

            return base.OnKeyDown(keyCode, e);
        }
    }
}
