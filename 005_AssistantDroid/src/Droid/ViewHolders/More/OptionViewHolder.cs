/*
 * Shows a plain option row with an icon and a title, both derived from the item's OptionType
 * rather than from a stored name. InitView finds the two views. CreateBindingSet turns OptionType
 * into a drawable id with OptionTypeToImageResIdConverter and into display text with
 * EnumToStringPresentationConverter.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.More;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Converters;
using Assistant.Droid.Converters;
using FFImageLoading.Platforms;
using Assistant.Extensions;

namespace Assistant.Droid.ViewHolders.More
{
    public class OptionViewHolder : BindableViewHolder<OptionItemViewModel>
    {
        private ImageView _iconImageView;
        private TextView _titleTextView;

        public OptionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        public OptionViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        protected override void InitView(View itemView)
        {
            _iconImageView = itemView.FindViewById<ImageView>(Resource.Id.iconImageView);
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<OptionItemViewModel>, OptionItemViewModel> itemSet)
        {
            itemSet.Bind(_iconImageView).For(v => v.BindDrawableId()).To(vm => vm.OptionType)
                .WithConversion<OptionTypeToImageResIdConverter>();
            // Unlike OptionCategoryItemViewHolder, which shows OptionName, this title is produced
            // from the enum value, so the text depends only on OptionType.
            itemSet.Bind(_titleTextView).To(vm => vm.OptionType).WithConversion<EnumToStringPresentationConverter>();
        }
    }
}
