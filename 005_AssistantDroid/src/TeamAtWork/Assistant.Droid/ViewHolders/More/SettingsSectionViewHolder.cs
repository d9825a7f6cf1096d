/*
 * Shows one settings section as a title plus a nested list of its properties. The nested
 * MvxRecyclerView is set up with RecyclerViewBindableAdapter and SettingsPropertyItemViewHolder
 * over the list_item_settings_property layout. Its ItemsSource then follows the section's
 * Properties collection.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Settings;
using Assistant.ViewModel.More.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.More
{
    public class SettingsSectionViewHolder : BindableViewHolder<SettingsSectionItemViewModel>
    {
        private TextView _titleTextView;
        private MvxRecyclerView _recyclerView;

        public SettingsSectionViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public SettingsSectionViewHolder(View itemView, IMvxAndroidBindingContext? context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.rvProperties);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<SettingsSectionItemViewModel>, SettingsSectionItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView)
                .To(vm => vm.Title);

            // BindItem receives this holder's BindingContext, so the inner rows are created under
            // the section's context. Its result is the binding target whose ItemsSource follows
            // Properties, with each SettingsPropertyItemViewModel shown as one property row.
            itemSet.Bind(_recyclerView
                .BindItem<RecyclerViewBindableAdapter, SettingsPropertyItemViewModel, SettingsPropertyItemViewHolder>(
                    BindingContext, Resource.Layout.list_item_settings_property))
                .For(v => v.ItemsSource)
                .To(vm => vm.Properties);
        }
    }
}
