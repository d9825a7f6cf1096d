/*
 * Shows one author choice in a filter list as a check box whose caption is the author's Title and
 * whose tick state mirrors IsSelected.
 */
using Android.Content;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Filtering;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class AuthorItemView : BindableListItemView<AuthorItemViewModel>
    {
        private CheckBox _checkBox;

        public AuthorItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _checkBox = itemView.FindViewById<CheckBox>(Resource.Id.checkBox);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableListItemView<AuthorItemViewModel>, AuthorItemViewModel> bindingSet)
        {
            bindingSet.Bind(_checkBox)
                .For(v => v.Text)
                .To(vm => vm.Title);

            // No binding mode is set here, so Checked uses the default mode for that target. This
            // differs from the radio button in the custom date row, which is explicitly one-way.
            bindingSet.Bind(_checkBox)
                .For(v => v.Checked)
                .To(vm => vm.IsSelected);
        }
    }
}
