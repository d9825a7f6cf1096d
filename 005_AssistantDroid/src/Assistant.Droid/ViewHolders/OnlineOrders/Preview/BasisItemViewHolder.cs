/*
 * Shows a collapsible basis entry: a clickable title that toggles the view model's expanded state,
 * and a body text shown only while it is expanded. The title's trailing arrow icon also follows
 * IsExpanded, so both the icon and the body react to the same flag.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using MvvmCross.Platforms.Android.Binding;
using Assistant.Droid.Bindings;
using Assistant.Extensions;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview
{
    public class BasisItemViewHolder : BindableViewHolder<BasisItemViewModel>
    {
        private TextView _basisTitleTextView;
        private TextView _basisTextView;
        
        public BasisItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public BasisItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _basisTitleTextView = itemView.FindViewById<TextView>(Resource.Id.basis_title_text_view);
            _basisTextView = itemView.FindViewById<TextView>(Resource.Id.basis_text_view);
        }
        
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<BasisItemViewModel>, BasisItemViewModel> itemSet)
        {
            // Tapping the title runs ToggleExpandedCommand. The icon and the body visibility then
            // update through their IsExpanded bindings, not through any code in this class.
            itemSet.Bind(_basisTitleTextView).For(v => v.BindClick()).To(vm => vm.ToggleExpandedCommand);
            itemSet.Bind(_basisTitleTextView).To(vm => vm.PropertyName);
            // IsExpanded true selects ic_arrow_bottom_blue and false selects ic_arrow_up_blue. For
            // example, a collapsed entry shows the up arrow and hides its body text.
            itemSet.Bind(_basisTitleTextView).For(v => v.BindCompoundDrawableEnd()).To(vm => vm.IsExpanded).WithConversion((bool value) => value ? Resource.Drawable.ic_arrow_bottom_blue : Resource.Drawable.ic_arrow_up_blue);
            itemSet.Bind(_basisTextView).For(v => v.BindVisible()).To(vm => vm.IsExpanded);
            itemSet.Bind(_basisTextView).For(v => v.Text).To(vm => vm.Basis);
        } 
    }
}
