/*
 * Labelled value row for client data. It inflates a layout holding a title label and a value label
 * and exposes both so callers can fill them. Every constructor runs Init, which inflates the
 * layout into this frame and looks up the two labels by id. The property setters replace only the
 * stored reference and not the view that sits in the layout, so assigning a new TextView does not
 * change what is displayed.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Widget;

namespace Assistant.Droid.Views.Controls
{
    [Android.Runtime.Register("ClientFieldControl")]
    public class ClientFieldControl : FrameLayout
    {
        private TextView _titleTextView;
        private TextView _valueTextView;

        protected ClientFieldControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public ClientFieldControl(Context context) : base(context)
        {
            Init();
        }

        public ClientFieldControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs);
        }

        public ClientFieldControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs);
        }

        public ClientFieldControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(attrs);
        }

        public TextView TitleTextView
        {
            get => _titleTextView;
            set => _titleTextView = value;
        }

        public TextView ValueTextView
        {
            get => _valueTextView;
            set => _valueTextView = value;
        }

        private void Init(IAttributeSet attrs = null)
        {
            // Inflation must come before the lookups, because the ids exist only once the layout
            // is attached.
            Inflate(Context, Resource.Layout.client_field_control, this);

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _valueTextView = FindViewById<TextView>(Resource.Id.valueTextView);
        }
    }
}
