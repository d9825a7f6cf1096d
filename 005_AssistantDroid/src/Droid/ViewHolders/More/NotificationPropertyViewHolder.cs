/*
 * Shows one notification setting row: a title, an optional subtitle and a switch whose checked
 * state and enabled state both come from the view model. InitView fills the three fields from the
 * row layout, and CreateBindingSet binds them. The subtitle property is bound twice, once for its
 * text and once for whether the view is shown.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Assistant.ViewModel.More.Items;

using AndroidX.AppCompat.Widget;

using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using FFImageLoading.Platforms;

using RENRILIO.UI.Platforms.Droid.ViewHolders;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

using Assistant.Extensions;

namespace Assistant.Droid.ViewHolders.More
{
    public class NotificationPropertyViewHolder : BindableViewHolder<NotificationsPropertyItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _subtitleTextView;
        private SwitchCompat _switch;


        public NotificationPropertyViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public NotificationPropertyViewHolder(View itemView, IMvxAndroidBindingContext context) : base(
            itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _subtitleTextView = itemView.FindViewById<TextView>(Resource.Id.subtitleTextView);
            _switch = itemView.FindViewById<SwitchCompat>(Resource.Id.notificationsSwitch);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<NotificationsPropertyItemViewModel>, NotificationsPropertyItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.Title);

            itemSet.Bind(_subtitleTextView).To(vm => vm.Subtitle);
            // The subtitle's visibility comes from passing Subtitle through NullToBoolConverter,
            // so the text and whether it shows both follow that one property.
            itemSet.Bind(_subtitleTextView).For(v => v.BindVisible()).To(vm => vm.Subtitle)
                .WithConversion<NullToBoolConverter>();


            // The switch's default binding links its checked state to Toggle. Enabled is bound
            // separately, so the view model can lock the switch without changing its value.
            itemSet.Bind(_switch).To(vm => vm.Toggle);
            itemSet.Bind(_switch).For(v => v.Enabled).To(vm => vm.Enabled);
        }
    }
}
