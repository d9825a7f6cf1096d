/*
 * Binds one goods row of the transport document creation screen to a WdcGoodItemViewModel. The row
 * shows a product image, a title, the article and parts text, and a nested list of the item's
 * properties. InitView finds the views and sets up the nested RecyclerView before CreateBindingSet
 * binds to them, so that order is required. HasEmptyWdcs switches the title color between two
 * resources, and the nested list renders Properties with WdcPropertyViewHolder.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class WdcGoodViewHolder : BindableViewHolder<WdcGoodItemViewModel>
    {
        private MvxCachedImageView _productImageView;
        private TextView _titleTextView;
        private TextView _articulTextView;
        private TextView _partsTextView;
        private MvxRecyclerView _recyclerView;

        public WdcGoodViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public WdcGoodViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _productImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.imageView_productImage);
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.textView_title);
            _articulTextView = itemView.FindViewById<TextView>(Resource.Id.textView_articul);
            _partsTextView = itemView.FindViewById<TextView>(Resource.Id.textView_parts);
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView_products);
            SetupRecyclerView();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<WdcGoodItemViewModel>, WdcGoodItemViewModel> itemSet)
        {
            itemSet.Bind(_productImageView)
                .For(v => v.ImagePath)
                .To(vm => vm.Image);
            itemSet.Bind(_titleTextView)
                .To(vm => vm.Title);
            // The title has two bindings: its text comes from Title and its color from
            // HasEmptyWdcs. The tuple passed to BoolToColorConverter holds color_red first and
            // tertiary second.
            itemSet.Bind(_titleTextView)
                .For(v => v.BindTextColor())
                .To(vm => vm.HasEmptyWdcs)
                .WithConversion<BoolToColorConverter>((Resource.Color.color_red.GetColor(), Resource.Color.tertiary.GetColor()));
            itemSet.Bind(_articulTextView)
                .To(vm => vm.Articul);
            itemSet.Bind(_partsTextView)
                .To(vm => vm.ConsistsOfPartsString);
            // The adapter built by BindItem uses the wdc_property_item layout and
            // WdcPropertyViewHolder for each property entry, and it takes its items from
            // Properties.
            itemSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, WdcGoodPropertyItemViewModel, WdcPropertyViewHolder>(BindingContext, Resource.Layout.wdc_property_item))
                .For(v => v.ItemsSource)
                .To(vm => vm.Properties);
        }

        /// <summary>
        /// Called from InitView, so the layout manager and the decoration are in place before the
        /// Properties binding supplies any items.
        /// </summary>
        private void SetupRecyclerView()
        {
            var offset = Resource.Dimension.delta_unit.GetIntDimen();
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(layoutManager);
            // Here delta_unit goes into the fourth argument, unlike the badges list, which passes
            // it as the second.
            var decoration = new RecyclerItemDecoration(0, 0, 0, offset);
            _recyclerView.AddItemDecoration(decoration);
        }
    }
}
