/*
 * Draws one price-tag entry with its name and a selection icon: InitView finds the two views, and
 * CreateBindingSet binds the name text and picks the icon drawable from IsSelected.
 */
using Android.Views;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.ViewModel.PriceTags;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using AResource = Android.Resource;

namespace Assistant.Droid.ViewHolders.PriceTags
{
    public class PriceTagItemViewHolder : BindableViewHolder<PriceTagItemViewModel>
    {
        TextView _nameTextView;
        ImageView _selectIcon;

        public PriceTagItemViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public PriceTagItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// Uses the fields set in InitView, so those lookups must already have run; otherwise both
        /// bindings would target null views.
        /// </summary>
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<PriceTagItemViewModel>, PriceTagItemViewModel> bindingSet)
        {
            bindingSet.Bind(_nameTextView)
                .To(vm => vm.Name);

            // The converter receives both drawable ids as a tuple and returns one of them
            // according to IsSelected, so toggling selection swaps the icon.
            bindingSet.Bind(_selectIcon)
                .For(v => v.BindDrawableId())
                .To(vm => vm.IsSelected)
                .WithConversion<BoolToResourceIdConverter>((
                    Resource.Drawable.icon_selector_cirle_gray_light,
                    Resource.Drawable.icon_selector_cirle_orange_voilet
                ));
        }

        protected override void InitView(View itemView)
        {
            _nameTextView = itemView.FindViewById<TextView>(Resource.Id.text_name);
            _selectIcon = itemView.FindViewById<ImageView>(Resource.Id.icon_select);
        }
    }
}
