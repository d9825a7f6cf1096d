/*
 * Holds the shared part of a product row bound to a ProductItemBaseViewModel. InitView finds the
 * image, name, barcode and badge-list views, styles the image, runs a subclass hook for the bottom
 * area and sets up the badge list. CreateBindingSet then binds these views to the item's Entity,
 * Title, VendorCode and ProductBadges. The view properties have private setters and are assigned
 * only in InitView, so InitView has to run before the bindings are created.
 */
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Assistant.ViewModel.Abstract;
using System;
using Android.Views;
using Assistant.Data.Entities;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using FFImageLoading.Cross;
using Assistant.Droid.Bindings;
using Assistant.ViewModel;
using Assistant.Droid.Decorators;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Adapters;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class MutableProductItemBaseViewHolder<TEntity, TViewModel> : BindableViewHolder<TViewModel>
        where TEntity : IProductEntity
        where TViewModel : ProductItemBaseViewModel<TEntity>
    {
        protected MutableProductItemBaseViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        protected MutableProductItemBaseViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected MvxCachedImageView ProductImageView { get; private set; }
        protected MvxRecyclerView BadgesRecyclerView { get; private set; }
        protected TextView ProductNameTextView { get; private set; }
        protected TextView ProductBarcodeTextView { get; private set; }

        protected override void InitView(View itemView)
        {
            ProductImageView = itemView.FindViewById<MvxCachedImageView>(Resource.Id.productImageView);
            BadgesRecyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.badgesRecycler);
            ProductNameTextView = itemView.FindViewById<TextView>(Resource.Id.productNameTextView);
            ProductBarcodeTextView = itemView.FindViewById<TextView>(Resource.Id.productBarcodeTextView);

            // Passes the item corner-radius dimension resource id to the SetBackgroundDrawable
            // extension, not a drawable.
            ProductImageView.SetBackgroundDrawable(Resource.Dimension.item_corner_radius);
            // Subclasses override InitBottomContentView to find their extra views. It runs after
            // the four shared views are assigned, so overrides may use them.
            InitBottomContentView(itemView);
            InitBadgesRecyclerView();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TViewModel>, TViewModel> itemSet)
        {
            itemSet.Bind(ProductImageView)
                .For(v => v.BindProductImageWithPlaceholder())
                .To(vm => vm.Entity);

            itemSet.Bind(ProductNameTextView)
                .For(v => v.Text)
                .To(vm => vm.Title);

            itemSet.Bind(ProductBarcodeTextView)
                .For(v => v.Text)
                .To(vm => vm.VendorCode);

            // BindItem creates the badge list's adapter, which renders each BadgeItemViewModel
            // with BadgeItemViewHolder and the item_small_badge layout, and ItemsSource is fed
            // from the item's ProductBadges.
            itemSet.Bind(BadgesRecyclerView.BindItem<RecyclerViewBindableAdapter, BadgeItemViewModel, BadgeItemViewHolder>(BindingContext, Resource.Layout.item_small_badge)).For(v => v.ItemsSource).To(vm => vm.ProductBadges);
        }

        protected virtual void InitBottomContentView(View itemView)
        {
        }

        private void InitBadgesRecyclerView()
        {
            // The list is horizontal with ReverseLayout set, so the first badge sits at the far
            // end of the row and later badges are laid out back toward the start.
            var badgesLayoutManager = new MvxGuardedLinearLayoutManager(BadgesRecyclerView.Context)
            {
                Orientation = LinearLayoutManager.Horizontal,
                ReverseLayout = true
            };

            // HasFixedSize tells the RecyclerView that adapter changes do not change its own size,
            // so it can skip measuring itself again when the badges change.
            BadgesRecyclerView.HasFixedSize = true;
            BadgesRecyclerView.SetLayoutManager(badgesLayoutManager);

            // The small padding dimension is converted to whole pixels and used as the spacing
            // decoration between badges.
            var itemDecoration = new RecyclerItemDecoration(Resource.Dimension.padding_small.GetIntDimen());
            BadgesRecyclerView.AddItemDecoration(itemDecoration);
        }
    }
}
