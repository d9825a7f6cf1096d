/*
 * Shows one selectable type in the filter list as a checkbox. It is bound the same way as the
 * document type and status items, but to FilterSelectableTypeItemViewModel.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Filtering;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class FilterSelectableTypeItemView : BindableListItemView<FilterSelectableTypeItemViewModel>
    {
        private CheckBox _checkBox;

        public FilterSelectableTypeItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _checkBox = itemView.FindViewById<CheckBox>(Resource.Id.filter_selectable_item_view_check_box);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<FilterSelectableTypeItemViewModel>, FilterSelectableTypeItemViewModel> bindingSet)
        {
            bindingSet.Bind(_checkBox).For(v => v.Text).To(vm => vm.Title);
            // Title becomes the checkbox label. IsSelected follows the box through the default
            // two-way Checked binding, so no command is needed to record the choice.
            bindingSet.Bind(_checkBox).For(v => v.Checked).To(vm => vm.IsSelected);
        }
    }
}
