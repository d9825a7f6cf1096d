/*
 * Shows an option category: a title above a horizontal strip of option cards. InitView finds the
 * title and the inner MvxRecyclerView and gives the list a horizontal linear layout manager.
 * CreateBindingSet fills the strip from OptionItems and draws each card with
 * OptionCategoryItemViewHolder and the more_main_item_card_cell layout. A tap on a card goes to
 * the category's OptionSelectedCommand.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using AndroidX.RecyclerView.Widget;

using RENRILIO.UI.Platforms.Droid.Adapters;
using MvvmCross.DroidX.RecyclerView;

using RENRILIO.UI.Platforms.Droid.ViewHolders;


using FFImageLoading;
using FFImageLoading.Platforms;
using FFImageLoading.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using Assistant.Extensions;
using Assistant.ViewModel.More;


using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.ViewHolders.More
{
    public class OptionCategoryViewHolder : BindableViewHolder<OptionCategoryItemViewModel>
    {
        private TextView _titleTextView;
        private MvxRecyclerView _recyclerView;

        public OptionCategoryViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {

        }

        public OptionCategoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

            // Horizontal and not reversed, so the first option sits at the start edge and the
            // strip scrolls sideways. This has to be set here because the bindings only supply
            // items, not layout.
            var layoutManager = new MvvmCross.DroidX.RecyclerView.MvxGuardedLinearLayoutManager(itemView.Context)
            {
                Orientation = LinearLayout.Horizontal,
                ReverseLayout = false
            };
            _recyclerView.SetLayoutManager(layoutManager);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OptionCategoryItemViewModel>, OptionCategoryItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.CategoryName);
            itemSet.Bind(_recyclerView.BindItem<RecyclerViewBindableAdapter, OptionItemViewModel, OptionCategoryItemViewHolder>(BindingContext, Resource.Layout.more_main_item_card_cell))
                .For(v => v.ItemsSource).To(vm => vm.OptionItems);

            // Card taps are routed to the category view model's command and not to the card's own
            // view model. MvxRecyclerView's ItemClick hands that command the tapped item.
            itemSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.OptionSelectedCommand);
        }
    }
}
