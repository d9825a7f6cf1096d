/*
 * Draws the custom-range option of a date filter: a radio button showing the option's title, and
 * two date fields that appear only while the option is selected. Tapping a date field runs the
 * matching select command on CustomDateFilterTypeItemViewModel. The chosen DateFrom and DateTo
 * come back through the converter as display text.
 */
using System;
using Android.Widget;
using Assistant.Converters;
using Assistant.Resources;
using Assistant.ViewModel.Documents.Filtering.New;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Runtime;
using Android.Views;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class CustomDateFilterTypeItemView : BindableViewHolder<CustomDateFilterTypeItemViewModel>
    {
        private RadioButton _radioButton;
        private TextView _dateFromTextView;
        private TextView _dateToTextView;

        /// <summary>
        /// The handle-and-ownership constructor lets the Android runtime wrap an existing Java-side
        /// instance of this holder.
        /// </summary>
        public CustomDateFilterTypeItemView(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public CustomDateFilterTypeItemView(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _radioButton = itemView.FindViewById<RadioButton>(Resource.Id.radioButton);
            _dateFromTextView = itemView.FindViewById<TextView>(Resource.Id.dateFromTextView);
            _dateToTextView = itemView.FindViewById<TextView>(Resource.Id.dateToTextView);

            _dateFromTextView.Hint = Strings.FilteringFrom;
            _dateToTextView.Text = Strings.FilteringTo;
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<CustomDateFilterTypeItemViewModel>, CustomDateFilterTypeItemViewModel> itemSet)
        {
            itemSet.Bind(_radioButton)
                .For(v => v.Text).To(vm => vm.Title);
            
            // With OneWay, a tap on the radio does not write IsSelected; the checked state only
            // follows the view model.
            itemSet.Bind(_radioButton)
                .For(v => v.Checked).To(vm => vm.IsSelected).OneWay();


            // Both date fields take their visibility from IsSelected, so when the option is
            // deselected the range inputs hide together with the radio turning off.
            itemSet.Bind(_dateFromTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelected);

            itemSet.Bind(_dateFromTextView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectDateFromCommand);

            // With no For target, this binding uses the text view's default target. Both dates
            // hand the same day.month.year pattern to the converter.
            itemSet.Bind(_dateFromTextView)
                .To(vm => vm.DateFrom)
                .WithConversion<DateTimeToFormattedStringConverter>("dd.MM.yyyy");

            itemSet.Bind(_dateToTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelected);

            itemSet.Bind(_dateToTextView)
                .For(v => v.BindClick())
                .To(vm => vm.SelectDateToCommand);

            itemSet.Bind(_dateToTextView)
                .To(vm => vm.DateTo)
                .WithConversion<DateTimeToFormattedStringConverter>("dd.MM.yyyy");
        }
    }
}
