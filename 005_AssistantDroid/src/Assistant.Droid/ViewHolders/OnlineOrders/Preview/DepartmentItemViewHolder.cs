/*
 * Displays one department title in an online document preview list, binding a single text view to
 * OnlineDocumentDepartmentItemViewModel.DepartmentTitle.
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
    public class DepartmentItemViewHolder : BindableViewHolder<OnlineDocumentDepartmentItemViewModel>
    {
        private TextView _departmentTextView;
        
        public DepartmentItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public DepartmentItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            // The view is looked up once per holder and reused each time the holder is rebound to
            // another item.
            _departmentTextView = itemView.FindViewById<TextView>(Resource.Id.department_text_view);
        }
        
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineDocumentDepartmentItemViewModel>, OnlineDocumentDepartmentItemViewModel> itemSet)
        {
            // No property is named, so the binding targets the text view's default property, which
            // MvvmCross maps to the displayed text.
            itemSet.Bind(_departmentTextView).To(vm => vm.DepartmentTitle);
        } 
    }
}
