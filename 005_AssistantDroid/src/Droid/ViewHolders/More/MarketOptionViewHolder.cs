/*
 * Shows a market row with a fixed, localized title and the item's market text under it. InitView
 * looks up both text views by id, and CreateBindingSet then binds them. A layout missing either id
 * leaves that field null when the bindings are built.
 */
using System;

using Android.Content.Res;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

using Assistant.Extensions;
using Assistant.ViewModel.More;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Platforms;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.More
{
    public class MarketOptionViewHolder : BindableViewHolder<MarketOptionItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _addressTextView;

        public MarketOptionViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {

        }

        public MarketOptionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _addressTextView = itemView.FindViewById<TextView>(Resource.Id.addressTextView);
        }

        protected override void CreateBindingSet(
         MvxFluentBindingDescriptionSet<BindableViewHolder<MarketOptionItemViewModel>, MarketOptionItemViewModel>
             itemSet)
        {
            // The title comes from the localization key "MyMarket" and not from the view model, so
            // every row shows the same title.
            itemSet.Bind(_titleTextView).ToLocalizationId("MyMarket");

            // Uses the default target of a TextView, its text, so the address label shows Market
            // as given.
            itemSet.Bind(_addressTextView).To(vm => vm.Market);

        }
    }
}
