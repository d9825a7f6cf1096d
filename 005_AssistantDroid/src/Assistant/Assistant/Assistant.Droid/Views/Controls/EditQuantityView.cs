/*
 * Quantity editor with a numeric field, increase and decrease buttons and a units label, all
 * inflated into this view and exposed for callers to wire up. IsEditingEnabled toggles whether the
 * field is enabled, switches its text colour between two colour resources, and shows or hides both
 * buttons together. IsIntegerField chooses between whole-number and decimal keyboard input. This
 * class attaches no handlers to the buttons or to the field.
 */
using System;

using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;

using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Views.Controls
{
    [Android.Runtime.Register("EditQuantityView")]
    public class EditQuantityView : ConstraintLayout
    {
        private bool _isEditingEnabled;
        private bool _isIntegerField;

        public EditQuantityView(Context context) : base(context)
        {
            Init();
        }

        public EditQuantityView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public EditQuantityView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public EditQuantityView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected EditQuantityView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ImageButton IncreaseButton { get; private set; }
        public ImageButton DecreaseButton { get; private set; }
        public KeyboardListeningEditText QuantityField { get; private set; }
        public TextView UnitsTextView { get; private set; }

        public bool IsEditingEnabled
        {
            get => _isEditingEnabled;
            set
            {
                // The setter touches children found in Init, so it needs Init to have run first.
                _isEditingEnabled = value;

                QuantityField.Enabled = _isEditingEnabled;
                var textColor = _isEditingEnabled ? Resource.Color.assistant_black.GetColor() : Resource.Color.assistant_dark_gray_light.GetColor();
                QuantityField.SetTextColor(textColor);

                // Invisible rather than Gone, so the buttons keep their space and the field does
                // not shift when editing is turned off.
                var buttonsVisibility = _isEditingEnabled ? ViewStates.Visible : ViewStates.Invisible;
                IncreaseButton.Visibility = buttonsVisibility;
                DecreaseButton.Visibility = buttonsVisibility;
            }
        }

        public bool IsIntegerField
        {
            get => _isIntegerField;
            set
            {
                _isIntegerField = value;
                // Example: true gives ClassNumber alone, so only digits can be typed. False adds
                // NumberFlagDecimal, so a decimal separator is also allowed.
                QuantityField.InputType = _isIntegerField ? InputTypes.ClassNumber : InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            }
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.edit_quantity_view, this);

            UnitsTextView = FindViewById<TextView>(Resource.Id.tv_quantity_units);
            QuantityField = FindViewById<KeyboardListeningEditText>(Resource.Id.et_quantity_value);
            IncreaseButton = FindViewById<ImageButton>(Resource.Id.ib_increase);
            DecreaseButton = FindViewById<ImageButton>(Resource.Id.ib_decrease);

            var quantityContainerLayout = FindViewById<ConstraintLayout>(Resource.Id.cl_quantity_container);
            // Gives the quantity container a rounded, bordered background built from the dimension
            // and colour resources passed in.
            quantityContainerLayout.SetBackgroundDrawable(Resource.Dimension.item_corner_radius, 0, Resource.Color.SecondaryViewBorder, Resource.Dimension.border_stroke_small);
        }
    }
}
