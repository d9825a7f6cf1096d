/*
 * Shows one row of goods measurements in a list: a part label, a units label, and four captioned,
 * editable fields for weight, length, width and height. InitView looks up the views and builds a
 * text span. CreateBindingSet then binds every view to the item's view model, so values typed into
 * the fields flow back into Weight, Length, Width and Height. Each field's background follows its
 * matching HasEmpty flag through GetDrawable, switching between the normal and invalid edit-text
 * drawables.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class WdcPropertyViewHolder : BindableViewHolder<WdcGoodPropertyItemViewModel>
    {
        private Drawable _normalDrawable;
        private Drawable _invalidDrawable;
        private TextAppearanceSpan _unitsTextAppearanceSpan;

        private TextView _partsTextView;
        private TextView _unitsTextView;
        private TextView _weightTextView;
        private TextView _lengthTextView;
        private TextView _widthTextView;
        private TextView _heightTextView;
        private EditText _weightEditText;
        private EditText _lengthEditText;
        private EditText _widthEditText;
        private EditText _heightEditText;

        /// <summary>
        /// The handle constructor lets the Android runtime re-create the managed wrapper around an
        /// existing Java object. The other constructor takes the inflated row and the MvvmCross
        /// binding context.
        /// </summary>
        public WdcPropertyViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle,
            ownership)
        {
        }

        public WdcPropertyViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// InitResources runs before the view lookups. CreateBindingSet passes
        /// _unitsTextAppearanceSpan as a conversion parameter, so the span must exist before
        /// bindings are built. Each lookup uses an id from the row layout, and an id absent from
        /// that layout leaves its field null.
        /// </summary>
        protected override void InitView(View itemView)
        {
            InitResources();

            _partsTextView = itemView.FindViewById<TextView>(Resource.Id.wdc_parts_text_view);
            _unitsTextView = itemView.FindViewById<TextView>(Resource.Id.wdc_units_text_view);
            _weightTextView = itemView.FindViewById<TextView>(Resource.Id.wdc_weight_text_view);
            _lengthTextView = itemView.FindViewById<TextView>(Resource.Id.wdc_length_text_view);
            _widthTextView = itemView.FindViewById<TextView>(Resource.Id.wdc_width_text_view);
            _heightTextView = itemView.FindViewById<TextView>(Resource.Id.wdc_height_text_view);
            _weightEditText = itemView.FindViewById<EditText>(Resource.Id.wdc_weight_edit_text);
            _lengthEditText = itemView.FindViewById<EditText>(Resource.Id.wdc_length_edit_text);
            _widthEditText = itemView.FindViewById<EditText>(Resource.Id.wdc_width_edit_text);
            _heightEditText = itemView.FindViewById<EditText>(Resource.Id.wdc_height_edit_text);
        }

        protected override void CreateBindingSet(
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<
                RENRILIO.UI.Platforms.Droid.ViewHolders.BindableViewHolder<WdcGoodPropertyItemViewModel>,
                WdcGoodPropertyItemViewModel> itemSet)
        {

            // PartString is shown as plain text. QuantityFactor goes through
            // StringToSpannableStringConverter with the cached span as its parameter, so the units
            // text is drawn with that span's font, size and color.
            itemSet.Bind(_partsTextView)
                .To((WdcGoodPropertyItemViewModel vm) => vm.PartString);
            itemSet.Bind(_unitsTextView)
                .For(v => v.BindTextFormatted())
                .To((WdcGoodPropertyItemViewModel vm) => vm.QuantityFactor)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _unitsTextAppearanceSpan });

            // Captions come from localization keys rather than from the view model, so they stay
            // fixed for every item.
            itemSet.Bind(_weightTextView)
                .ToLocalizationId("WdcWeightTitle");
            itemSet.Bind(_widthTextView)
                .ToLocalizationId("WdcWidthTitle");
            itemSet.Bind(_lengthTextView)
                .ToLocalizationId("WdcLengthTitle");
            itemSet.Bind(_heightTextView)
                .ToLocalizationId("WdcHeightTitle");

            // With no For, each EditText binds to its default text target, so edits reach the view
            // model and model changes refill the field.
            itemSet.Bind(_weightEditText)
                .To((WdcGoodPropertyItemViewModel vm) => vm.Weight);
            itemSet.Bind(_lengthEditText)
                .To((WdcGoodPropertyItemViewModel vm) => vm.Length);
            itemSet.Bind(_widthEditText)
                .To((WdcGoodPropertyItemViewModel vm) => vm.Width);
            itemSet.Bind(_heightEditText)
                .To((WdcGoodPropertyItemViewModel vm) => vm.Height);

            // The background follows the flag. For example, HasEmptyWeight true calls
            // GetDrawable(true), which loads edit_text_background_invalid, and false brings back
            // edit_text_background_normal. Length, width and height repeat this pattern with their
            // own flags.
            itemSet.Bind(_weightEditText)
                .For(v => v.Background)
                .To((WdcGoodPropertyItemViewModel vm) => vm.HasEmptyWeight)
                .WithConversion((bool value) => GetDrawable(value));
            
            itemSet.Bind(_lengthEditText)
                .For(v => v.Background)
                .To((WdcGoodPropertyItemViewModel vm) => vm.HasEmptyLength)
                .WithConversion((bool value) => GetDrawable(value));
            
            itemSet.Bind(_widthEditText)
                .For(v => v.Background)
                .To((WdcGoodPropertyItemViewModel vm) => vm.HasEmptyWidth)
                .WithConversion((bool value) => GetDrawable(value));
            
            itemSet.Bind(_heightEditText)
                .For(v => v.Background)
                .To((WdcGoodPropertyItemViewModel vm) => vm.HasEmptyHeight)
                .WithConversion((bool value) => GetDrawable(value));
            
        }

        /// <summary>
        /// Builds the span once per holder: roboto_medium font, normal style, a size taken from the
        /// x13sp dimension, and a single-color state list from color_blue_text. The trailing null
        /// gives it no link color.
        /// </summary>
        private void InitResources()
        {
            _unitsTextAppearanceSpan = new TextAppearanceSpan(
                "@font/roboto_medium",
                TypefaceStyle.Normal,
                Resource.Dimension.x13sp.GetIntDimen(),
                ColorStateList.ValueOf(Resource.Color.color_blue_text.GetColor()),
                null);
        }

        /// <summary>
        /// Picks the drawable id from the flag and loads it with ResourcesCompat from the item
        /// view's context resources, with a null theme, each time a background binding converts.
        /// </summary>
        private Drawable GetDrawable(bool invalid)
        {
            int id = invalid ? Resource.Drawable.edit_text_background_invalid : Resource.Drawable.edit_text_background_normal;
            return ResourcesCompat.GetDrawable(ItemView?.Context?.Resources, id, null);
        }
    }
}
