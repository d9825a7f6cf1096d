/*
 * Shows a titled section whose body is a nested list of notification setting rows. InitView finds
 * the title and the inner MvxRecyclerView. CreateBindingSet binds the title text and gives the
 * inner list an adapter fed from the section's Properties. The adapter draws each entry with a
 * NotificationPropertyViewHolder and the more_notification_cell layout, and it receives this
 * holder's BindingContext.
 */
using System;

using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

using Assistant.Extensions;
using Assistant.ViewModel.More;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.Adapters;
using Assistant.Droid.Converters;
using Assistant.ViewModel.More.Items;

namespace Assistant.Droid.ViewHolders.More
{
    public class NotificationSettingSectionViewHolder : BindableViewHolder<NotificationsSettingsSectionItemViewModel>
    {
        private TextView _titleTextView;
        private MvxRecyclerView _recyclerView;

        public NotificationSettingSectionViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {

        }

        public NotificationSettingSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
        }

        protected override void CreateBindingSet(
        MvxFluentBindingDescriptionSet<BindableViewHolder<NotificationsSettingsSectionItemViewModel>, NotificationsSettingsSectionItemViewModel>
            itemSet)
        {
            itemSet.Bind(_titleTextView).For(v => v.Text).To(vm => vm.Title);
            // The three type arguments must agree. Each NotificationsPropertyItemViewModel in
            // Properties is drawn from more_notification_cell, so that layout must contain the ids
            // that NotificationPropertyViewHolder looks up.
            itemSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, NotificationsPropertyItemViewModel, NotificationPropertyViewHolder>(BindingContext, Resource.Layout.more_notification_cell))
                .For(v => v.ItemsSource).To(vm => vm.Properties);
        }
    }
}
