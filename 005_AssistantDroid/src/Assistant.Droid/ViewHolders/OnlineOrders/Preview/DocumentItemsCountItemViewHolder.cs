/*
 * Shows a titled count row in an online document preview list. InitView caches the title and count
 * text views, and CreateBindingSet binds them to the Title and ItemsCount values of
 * DocumentItemsCountItemViewModel.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview
{
    public class DocumentItemsCountItemViewHolder : BindableViewHolder<DocumentItemsCountItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _countTextView;
        
         public DocumentItemsCountItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle,
            ownership)
        {
        }

        public DocumentItemsCountItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView,
            context)
        {
        }

        protected override void InitView(View itemView)
        {
            // Both views are looked up by resource id once per holder and then kept in fields for
            // binding.
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.title_text_view);
            _countTextView = itemView.FindViewById<TextView>(Resource.Id.count_text_view);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<DocumentItemsCountItemViewModel>,
                DocumentItemsCountItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.Title);
            // ItemsCount is bound to the count view's default property with no converter, so it
            // appears exactly as the binding engine renders the value.
            itemSet.Bind(_countTextView).To(vm => vm.ItemsCount);
        }
    }
}
