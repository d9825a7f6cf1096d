/*
 * Hosts the list of date filter options inside one filter entry. A nested MvxRecyclerView gets its
 * items from ItemViewModels through a RecyclerViewBindableAdapter. NewDateFilterTypeItemViewModel
 * entries use the plain date type layout and NewDateFilterTypeItemView.
 * CustomDateFilterTypeItemViewModel entries use their own layout and CustomDateFilterTypeItemView.
 * Tapping any item runs SelectItemCommand.
 */
using Android.Content;
using Android.Views;
using Assistant.Droid.Extensions;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Filtering.New;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class NewDateFilterItemView : BindableListItemView<NewDateFilterItemViewModel>
    {
        private MvxRecyclerView _recyclerView;

        public NewDateFilterItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _recyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.date_filter_type_items_recycler_view);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<NewDateFilterItemViewModel>, NewDateFilterItemViewModel> bindingSet)
        {
            // Both item mappings are registered on the adapter before ItemsSource is bound. This
            // view's BindingContext is passed in for the child views.
            bindingSet.Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, NewDateFilterTypeItemViewModel, NewDateFilterTypeItemView>(BindingContext, Resource.Layout.new_filter_date_type_item)
                                         .BindItem<CustomDateFilterTypeItemViewModel, CustomDateFilterTypeItemView>(Resource.Layout.new_filter_custom_date_type_item))
                                         .For(v => v.ItemsSource).To(vm => vm.ItemViewModels);
            // Selection is handled here at list level. This is why the option rows bind their
            // checked state one-way only.
            bindingSet.Bind(_recyclerView).For(v => v.ItemClick).To(vm => vm.SelectItemCommand);
        }
    }
}
