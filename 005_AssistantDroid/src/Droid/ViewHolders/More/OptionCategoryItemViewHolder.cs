/*
 * Shows one option card: a styled title, a counter that is hidden according to its text, and an
 * icon picked from the option type. InitView finds the three views and then builds the title span.
 * CreateBindingSet hands that span to the title's converter, so InitResources has to run before
 * the bindings are created, or the converter gets a null parameter.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

using Assistant.Droid.Converters;
using Assistant.Extensions;
using Assistant.ViewModel.More;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Platforms;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.More
{
    public class OptionCategoryItemViewHolder : BindableViewHolder<OptionItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _counterTextView;
        private ImageView _iconImageView;

        /// <summary>
        /// Built once per holder in InitResources and passed to the title converter as its
        /// parameter.
        /// </summary>
        private TextAppearanceSpan _titleSpan;
        public OptionCategoryItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {

        }

        public OptionCategoryItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _counterTextView = itemView.FindViewById<TextView>(Resource.Id.counterTextView);
            _iconImageView = itemView.FindViewById<ImageView>(Resource.Id.iconImageView);

            InitResources();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OptionItemViewModel>, OptionItemViewModel> itemSet)
        {
            // OptionName goes through StringToSpannableStringConverter with _titleSpan as the
            // parameter. The result is set as formatted text, which keeps span styling that a
            // plain Text binding would drop.
            itemSet.Bind(_titleTextView).For(v => v.BindTextFormatted()).To(vm => vm.OptionName)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _titleSpan });

            itemSet.Bind(_counterTextView).To(vm => vm.Accessory);
            // Accessory drives both the counter's text and, through NullOrEmptyConverter, whether
            // the counter is hidden.
            itemSet.Bind(_counterTextView).For(v => v.BindHidden()).To(vm => vm.Accessory)
                .WithConversion<NullOrEmptyConverter>();

            itemSet.Bind(_iconImageView).For(v => v.BindDrawableId()).To(vm => vm.OptionType)
                .WithConversion<OptionTypeToImageResIdConverter>();
        }

        private void InitResources()
        {
            // The font family is given as a resource path string, the size comes from the
            // item_title_text_size dimension, and the colour is color_blue wrapped as a one-value
            // ColorStateList, so every view state uses it. The last argument, the link colour, is
            // null.
            _titleSpan = new TextAppearanceSpan("@font/roboto_medium", TypefaceStyle.Normal,
                Resource.Dimension.item_title_text_size.GetIntDimen(), ColorStateList.ValueOf(Resource.Color.color_blue.GetColor()), null);
        }
    }
}
