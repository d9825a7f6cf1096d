/*
 * Renders a colleague entry in a filter list as a single text line showing Title. Tapping that
 * text runs SelectColleagueCommand, so the whole row's action hangs on one view. InitView fills
 * the field that CreateBindingSet binds, so it must run first.
 */
using Android.Content;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.Views;
using Assistant.ViewModel.Documents.Filtering;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class ColleagueFilterItemView : BindableListItemView<ColleagueFilterItemViewModel>
    {
        private TextView _nameTextView;

        public ColleagueFilterItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _nameTextView = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableListItemView<ColleagueFilterItemViewModel>, ColleagueFilterItemViewModel> bindingSet)
        {
            bindingSet.Bind(_nameTextView)
                .For(v => v.Text)
                .To(vm => vm.Title);

            // The click is bound on the text view itself, not on the row's root view, so only taps
            // that land on this text view fire the command.
            bindingSet.Bind(_nameTextView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectColleagueCommand);
        }
    }
}
