/*
 * Shows a date heading in a list. InitView finds the title view and CreateBindingSet binds the
 * view model's Date to its text, so InitView has to run first.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.ViewHolders;

namespace Assistant.Droid.ViewHolders
{
    public class DateTitleViewHolder : BindableViewHolder<DateTitleItemViewModel>
    {
        private TextView titleTextView;

        public DateTitleViewHolder(System.IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        { }

        public DateTitleViewHolder(View itemView, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext context)
            : base(itemView, context)
        { }

        protected override void CreateBindingSet(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<DateTitleItemViewModel>, DateTitleItemViewModel> itemSet)
        {
            // The converter receives the format string dd.MM.yyyy: a two-digit day, a two-digit
            // month and a four-digit year, separated by dots.
            itemSet
                .Bind(titleTextView)
                .For(v => v.Text)
                .To(vm => vm.Date)
                .WithConversion<DateTimeOffsetToStringConverter>("dd.MM.yyyy");
        }

        protected override void InitView(View itemView)
        {
            titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }
    }
}
