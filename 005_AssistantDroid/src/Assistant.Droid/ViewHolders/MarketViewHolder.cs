/*
 * Binds a market row: code, name, address and distance text views filled from the matching
 * MarketItemViewModel properties. The holder extends SelectableBindableViewHolder.
 * CreateBindingSet calls the base first, so the bindings that base adds stay in place next to
 * these four.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Markets;
using RENRILIO.UI.Platforms.Droid.ViewHolders;

namespace Assistant.Droid.ViewHolders
{
    public class MarketViewHolder : SelectableBindableViewHolder<MarketItemViewModel>
    {
        private TextView _marketCodeTextView;
        private TextView _marketNameTextView;
        private TextView _marketAddressTextView;
        private TextView _marketDistanceToTextView;

        public MarketViewHolder(System.IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        { }

        public MarketViewHolder(View itemView, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext context)
            : base(itemView, context)
        { }

        protected override void CreateBindingSet(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<MarketItemViewModel>, MarketItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            itemSet
                .Bind(_marketCodeTextView)
                    .For(v => v.Text)
                    .To(vm => vm.Code);

            itemSet
                .Bind(_marketNameTextView)
                    .For(v => v.Text)
                    .To(vm => vm.Name);

            itemSet
                .Bind(_marketAddressTextView)
                    .For(v => v.Text)
                    .To(vm => vm.Address);

            // DistanceInKilometers is bound to Text with no converter, so any formatting or unit
            // text has to come from the view model's value.
            itemSet
                .Bind(_marketDistanceToTextView)
                    .For(v => v.Text)
                    .To(vm => vm.DistanceInKilometers);
        }

        /// <summary>
        /// Looks up the four text views. This must happen before CreateBindingSet, whose bindings
        /// target these fields.
        /// </summary>
        protected override void InitView(View itemView)
        {
            _marketCodeTextView = itemView.FindViewById<TextView>(Resource.Id.codeTextView);
            _marketNameTextView = itemView.FindViewById<TextView>(Resource.Id.marketNameTextView);
            _marketAddressTextView = itemView.FindViewById<TextView>(Resource.Id.addressTextView);
            _marketDistanceToTextView = itemView.FindViewById<TextView>(Resource.Id.distanceTextView);
        }
    }
}
