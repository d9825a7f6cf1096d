/*
 * Shows one editable time property as a title above a spinner. InitView looks up both views.
 * CreateBindingSet fills the spinner from Values and keeps its selection in step with
 * SelectedValue in both directions.
 */
using System;
using System.Linq.Expressions;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Editing.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Editing
{
    public class TimeSectionViewHolder : BindableViewHolder<TimeSectionPropertyItemViewModel>
    {
        private TextView _titleTextView;
        private MvxSpinner _spinner;

        public TimeSectionViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        public TimeSectionViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.tv_title);
            _spinner = itemView.FindViewById<MvxSpinner>(Resource.Id.spinner);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TimeSectionPropertyItemViewModel>,
            TimeSectionPropertyItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView).To(vm => vm.Title);
            itemSet.Bind(_spinner).For(v => v.ItemsSource).To(vm => vm.Values);
            // TwoWay makes a pick in the spinner write back to SelectedValue, and makes a view
            // model change move the spinner's selection. This binding is declared after
            // ItemsSource, so the items list is bound before the selection.
            itemSet.Bind(_spinner).For(v => v.SelectedItem).To(vm => vm.SelectedValue).TwoWay();
        }
    }
}
