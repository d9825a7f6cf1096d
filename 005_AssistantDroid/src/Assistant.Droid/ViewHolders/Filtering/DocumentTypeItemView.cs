/*
 * Shows one selectable document type in the filter list as a checkbox labelled with the item
 * title.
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
    public class DocumentTypeItemView : BindableListItemView<DocumentTypeItemViewModel>
    {
        private CheckBox _checkBox;

        public DocumentTypeItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _checkBox = itemView.FindViewById<CheckBox>(Resource.Id.typeCheckBoxView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<DocumentTypeItemViewModel>, DocumentTypeItemViewModel> bindingSet)
        {
            bindingSet.Bind(_checkBox).For(v => v.Text).To(vm => vm.Title);
            // No mode is given, so MvvmCross's two-way default for Checked applies. Ticking the
            // box writes IsSelected directly, unlike the client form checkbox, which goes through
            // a command.
            bindingSet.Bind(_checkBox).For(v => v.Checked).To(vm => vm.IsSelected);
        }
    }
}
