/*
 * Base for sort dialogs. It shows a layout with a sort-by radio group and an order radio group,
 * each with a title, bound to a sort view model. InitView looks the four views up in the inflated
 * layout. CreateBindings binds the order title to a localized string and the order group's items
 * to SortOrderItems, and leaves the sort-by title and group for subclasses to bind. OnResume sizes
 * the dialog window to its content and clears the window background, so only the layout's own
 * background shows.
 */
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

using Assistant.Extensions;
using Assistant.ViewModel.Abstract.Documents.Sorting;
using Assistant.Resources;

using RENRILIO.UI.Platforms.Droid.Views.Fragments;

using static Android.Views.View;

namespace Assistant.Droid.Views.Fragments.Abstract
{
    public abstract class SortDialogBaseFragment<TSortViewModel, TSortStateViewModel> : BaseDialogFragment<TSortViewModel>
        where TSortViewModel : SortBaseViewModel<TSortStateViewModel>
        where TSortStateViewModel : SortStateBaseViewModel, new()
    {
        protected TextView SortByTitleTextView;
        protected MvxRadioGroup SortByRadioGroup;
        protected TextView OrderTitleTextView;
        protected MvxRadioGroup OrderRadioGroup;

        protected SortDialogBaseFragment(int layoutId) : base(layoutId)
        {
        }

        public override int Theme => 16974373;

        public override void OnResume()
        {
            base.OnResume();

            var window = Dialog.Window;
            // Done in OnResume, when the dialog window exists. Wrap content on both axes keeps the
            // dialog the size of its layout.
            window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
        }

        protected override void InitView()
        {
            base.InitView();

            // These ids must exist in the layout passed to the constructor. A missing one leaves
            // its field null for the bindings below and for subclasses.
            SortByTitleTextView = View.FindViewById<TextView>(Resource.Id.tvSortByTitle);
            SortByRadioGroup = View.FindViewById<MvxRadioGroup>(Resource.Id.rgSortByItems);

            OrderTitleTextView = View.FindViewById<TextView>(Resource.Id.tvOrder);
            OrderRadioGroup = View.FindViewById<MvxRadioGroup>(Resource.Id.rgOrderItems);
        }

        protected override void CreateBindings(MvxFluentBindingDescriptionSet<IMvxFragmentView<TSortViewModel>, TSortViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The title text comes from the localization key SortOrderTitle rather than from a
            // view model property.
            bindingSet.Bind(OrderTitleTextView)
                .For(v => v.Text)
                .ToLocalizationId(nameof(Strings.SortOrderTitle));

            bindingSet.Bind(OrderRadioGroup)
                .For(v => v.ItemsSource)
                .To(vm => vm.SortOrderItems);
        }
    }
}
