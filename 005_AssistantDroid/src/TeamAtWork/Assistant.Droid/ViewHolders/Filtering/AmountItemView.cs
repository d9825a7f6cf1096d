/*
 * Renders one amount-range row of a filter list as two text fields, a lower and an upper bound,
 * each bound to a string property on FilteringAmountItemViewModel. InitView looks both fields up
 * in the inflated row, and CreateBindingSet then wires them, so InitView has to run first or the
 * bindings would target null fields.
 */
using Android.Content;
using Android.Widget;
using Assistant.Droid.Bindings;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Filtering;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class AmountItemView : BindableListItemView<FilteringAmountItemViewModel>
    {
        private EditText _amountFromEditText;
        private EditText _amountToEditText;

        public AmountItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _amountFromEditText = itemView.FindViewById<EditText>(Resource.Id.edtAmountFrom);
            _amountToEditText = itemView.FindViewById<EditText>(Resource.Id.edtAmountTo);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableListItemView<FilteringAmountItemViewModel>, FilteringAmountItemViewModel> bindingSet)
        {
            bindingSet.Bind(_amountFromEditText)
                .For(v => v.Hint).ToLocalizationId("FilteringFrom");

            // Text is bound to a string property rather than a number, so partial or unparsable
            // input can stay in the field. The separate focus-lost binding below gives the view
            // model its own point to act on the finished entry.
            bindingSet.Bind(_amountFromEditText)
                .For(v => v.Text)
                .To(vm => vm.AmountFromString);

            bindingSet.Bind(_amountFromEditText)
                .For(v => v.BindFocusLost())
                .To(vm => vm.AmountFromEditingEndedCommand);

            // The upper-bound field repeats the same three bindings against the To-side
            // properties, so the two bounds are edited and committed independently of each other.
            bindingSet.Bind(_amountToEditText)
                .For(v => v.Hint).ToLocalizationId("FilteringTo");

            bindingSet.Bind(_amountToEditText)
                .For(v => v.Text)
                .To(vm => vm.AmountToString);

            bindingSet.Bind(_amountToEditText)
                .For(v => v.BindFocusLost())
                .To(vm => vm.AmountToEditingEndedCommand);
        }
    }
}
