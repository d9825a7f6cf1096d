/*
 * Shows one assignee entry, with a status title and the assignee's name. The row background and
 * the name's text color are both derived from the entry's DocumentStatus through
 * EnumToColorConverter. InitView caches the two text views, and CreateBindingSet binds them to
 * AssigneeItemViewModel.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using AndroidX.RecyclerView.Widget;
using System;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.OnlineOrders.Preview
{
    public class AssigneeItemViewHolder : BindableViewHolder<AssigneeItemViewModel>
    {
        private TextView _statusTextView;
        private TextView _assigneeTextView;
        
        public AssigneeItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public AssigneeItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _statusTextView = itemView.FindViewById<TextView>(Resource.Id.status_text_view);
            _assigneeTextView = itemView.FindViewById<TextView>(Resource.Id.assignee_text_view);
        }
        
        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<AssigneeItemViewModel>, AssigneeItemViewModel> itemSet)
        {
            // This binding colors the whole row, not just one text view, and it calls the
            // converter without a parameter. The name's text color below calls it with the
            // parameter true.
            itemSet.Bind(ItemView).For(v => v.BindBackgroundColor()).To(vm => vm.DocumentStatus).WithConversion<EnumToColorConverter>();
            itemSet.Bind(_statusTextView).To(vm => vm.Title);
            itemSet.Bind(_assigneeTextView).To(vm => vm.AssigneeName);
            itemSet.Bind(_assigneeTextView).For(v => v.BindTextColor()).To(vm => vm.DocumentStatus).WithConversion<EnumToColorConverter>(true);
        } 
    }
}
