/*
 * Shows a settings row made of a title and a switch bound to the item's IsSelected. The row layout
 * also holds a subtitle view, which InitView hides rather than binds. CreateBindingSet then
 * attaches the title and switch found in InitView.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Assistant.ViewModel.More.Items;

using AndroidX.AppCompat.Widget;

using RENRILIO.UI.Platforms.Droid.Extensions;
using FFImageLoading.Platforms;

using RENRILIO.UI.Platforms.Droid.ViewHolders;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

using Assistant.Extensions;

using System;
using RENRILIO.IoC;
using Android.Graphics;
using Android.Text.Style;
using Android.Text;

using RENRILIO.UI.Platforms.Droid.Converters;


namespace Assistant.Droid.ViewHolders.Settings
{
    public class SettingsPropertyItemViewHolder : BindableViewHolder<SettingsPropertyItemViewModel>
    {
        private TextView _titleTextView;
     
        private SwitchCompat _switch;
     
        
        public SettingsPropertyItemViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public SettingsPropertyItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(
            itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);

            // The layout given to this holder must contain notificationsSwitch and
            // subtitleTextView. These are the same ids NotificationPropertyViewHolder looks up.
            _switch = itemView.FindViewById<SwitchCompat>(Resource.Id.notificationsSwitch);

            // The subtitle view is looked up only to be set Gone. Nothing binds it, so it stays
            // gone for every item this holder shows.
            var imgRight = itemView.FindViewById<TextView>(Resource.Id.subtitleTextView);
            imgRight.Visibility = ViewStates.Gone;
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<SettingsPropertyItemViewModel>, SettingsPropertyItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.Title);

            // The switch's default binding ties its checked state to IsSelected.
            itemSet.Bind(_switch).To(vm => vm.IsSelected);
            
        }
    }
}
