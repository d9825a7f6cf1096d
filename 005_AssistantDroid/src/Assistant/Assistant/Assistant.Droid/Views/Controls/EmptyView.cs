/*
 * Placeholder shown when there is nothing to display, made of an image, a title and an action
 * button inflated from a layout. The title text passes through the Title property, and the button
 * is exposed for callers to label and wire. The image is set once, at construction, from a
 * drawable reference read from XML attributes. Constructors given no attributes skip that step and
 * keep whatever image the layout declares.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;

using Google.Android.Material.Button;

using Resource = _Microsoft.Android.Resource.Designer.ResourceConstant;

namespace Assistant.Droid.Views.Controls
{
    [Android.Runtime.Register("EmptyView")]
    public class EmptyView : ConstraintLayout
    {
        private const int DefaultDrawableId = -1;

        private ImageView _emptyImageView;
        private TextView _titleTextView;
        private MaterialButton _actionButton;

        protected EmptyView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public EmptyView(Context context) : base(context)
        {
            Init();
        }

        public EmptyView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs);
        }

        public EmptyView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs);
        }

        public EmptyView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(attrs);
        }

        public string Title
        {
            get => _titleTextView.Text;
            set => _titleTextView.Text = value;
        }

        public MaterialButton ActionButton => _actionButton;

        private void Init(IAttributeSet attrs = null)
        {
            Inflate(Context, Resource.Layout.empty_view, this);

            _emptyImageView = FindViewById<ImageView>(Resource.Id.emptyImageView);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _actionButton = FindViewById<MaterialButton>(Resource.Id.actionButton);

            if (attrs != null)
            {
                // Typed array of this control's styleable attributes. It has to be recycled after
                // use, which is why Recycle sits in the finally block.
                var ta = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EmptyView);
                try
                {
                    // Index 0 is the first attribute of the EmptyView styleable. When that
                    // attribute is absent, DefaultDrawableId (-1) comes back and is passed on to
                    // SetImageResource.
                    var drawableId = ta.GetResourceId(0, DefaultDrawableId);

                    _emptyImageView.SetImageResource(drawableId);
                }
                finally
                {
                    ta.Recycle();
                }
            }
        }
    }
}
