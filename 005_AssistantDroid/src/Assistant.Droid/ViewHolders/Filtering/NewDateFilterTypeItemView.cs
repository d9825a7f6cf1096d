/*
 * Shows one predefined date filter option as a radio button labelled with the option title.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.Documents.Filtering.New;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Filtering
{
    public class NewDateFilterTypeItemView : BindableViewHolder<NewDateFilterTypeItemViewModel>
    {
        private RadioButton _radioButton;

        public NewDateFilterTypeItemView(nint handle, JniHandleOwnership ownership)
            : base(handle, ownership) { }
        public NewDateFilterTypeItemView(View itemView, IMvxAndroidBindingContext context)
            : base (itemView, context) { }

        protected override void InitView(View itemView)
        {
            _radioButton = itemView.FindViewById<RadioButton>(Resource.Id.date_filter_item_radio_button);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<NewDateFilterTypeItemViewModel>, NewDateFilterTypeItemViewModel> itemSet)
        {
            itemSet.Bind(_radioButton).For(v => v.Text).To(vm => vm.Title);

            // The one-way binding means the button only reflects IsSelected. Choosing an option
            // goes through the parent list's item click and SelectItemCommand, so the view model
            // decides which button is checked.
            itemSet.Bind(_radioButton).For(v => v.Checked).To(vm => vm.IsSelected).OneWay();
        }
    }
}
