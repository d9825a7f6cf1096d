/*
 * Renders the from/to date range row of the document filter. Each of the two text views runs its
 * own select command when tapped. Each shows its date formatted as day.month.year and has a
 * localized hint. InitView finds both views, and CreateBindingSet, which needs them, sets up three
 * bindings per view.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Filtering;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Views;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class DateItemView : BindableListItemView<FilteringDateItemViewModel>
    {
        private TextView _dateFromTextView;
        private TextView _dateToTextView;

        public DateItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        protected override void InitView(View itemView)
        {
            _dateFromTextView = itemView.FindViewById<TextView>(Resource.Id.choose_date_from_view);
            _dateToTextView = itemView.FindViewById<TextView>(Resource.Id.choose_date_to_view);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<FilteringDateItemViewModel>, FilteringDateItemViewModel> bindingSet)
        {
            bindingSet.Bind(_dateFromTextView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectDateFromCommand);
            // The format string is passed to DateTimeToFormattedStringConverter as its parameter.
            // For example, 5 March 2024 is shown as 05.03.2024.
            bindingSet.Bind(_dateFromTextView)
                .To(vm => vm.DateFrom)
                .WithConversion(new DateTimeToFormattedStringConverter(), "dd.MM.yyyy");
            // The hint is looked up by localization id and is what the user sees while the
            // converted text is empty.
            bindingSet.Bind(_dateFromTextView)
                .For(v => v.Hint)
                .ToLocalizationId("FilteringFrom");

            // The 'to' view mirrors the 'from' view with its own command, value and hint key, so
            // each end of the range is chosen separately.
            bindingSet.Bind(_dateToTextView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectDateToCommand);
            bindingSet.Bind(_dateToTextView)
                .To(vm => vm.DateTo)
                .WithConversion(new DateTimeToFormattedStringConverter(), "dd.MM.yyyy");
            bindingSet.Bind(_dateToTextView)
                .For(v => v.Hint)
                .ToLocalizationId("FilteringTo");
        }
    }
}
