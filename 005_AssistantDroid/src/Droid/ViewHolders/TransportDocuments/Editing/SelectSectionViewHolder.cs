/*
 * Shows one choice property as a title and a drop-down spinner, whose entries and current choice
 * come from a SelectSectionPropertyItemViewModel. InitView stores both views, and CreateBindingSet
 * then binds them.
 */
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing
{
    public class SelectSectionViewHolder : BindableViewHolder<SelectSectionPropertyItemViewModel>
    {
        private TextView _titleTextView;
        private MvxSpinner _spinner;

        public SelectSectionViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership) : base(handle,
            ownership)
        {
        }

        public SelectSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.title_text);
            _spinner = itemView.FindViewById<MvxSpinner>(Resource.Id.value_spinner);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<
                BindableViewHolder<SelectSectionPropertyItemViewModel>,
                SelectSectionPropertyItemViewModel
            > itemSet
        )
        {
            itemSet
                .Bind(_titleTextView)
                .To(vm => vm.Title);

            // Values supplies the spinner's entries, and the selection binding below picks among
            // them.
            itemSet
                .Bind(_spinner)
                .For(v => v.ItemsSource)
                .To(vm => vm.Values);

            // TwoWay makes a choice made in the spinner write back to SelectedValue. A change to
            // SelectedValue in the view model moves the spinner in turn.
            itemSet
                .Bind(_spinner)
                .For(v => v.SelectedItem)
                .To(vm => vm.SelectedValue)
                .TwoWay();
        }
    }
}
