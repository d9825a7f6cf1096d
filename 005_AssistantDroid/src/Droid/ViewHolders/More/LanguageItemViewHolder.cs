/*
 * Shows one language row in a list: the row text follows the item's native language name, and a
 * check image is visible only while the item is selected. InitView looks up the two child views,
 * and CreateBindingSet attaches them to the view model, so the lookups must be done before the
 * bindings are built.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.More.Language;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Combiners;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.More
{
    public class LanguageItemViewHolder : BindableViewHolder<LanguageItemViewModel>
    {
        private TextView _languageNameTextView;
        private ImageView _checkedImageView;

        /// <summary>
        /// The Xamarin.Android runtime uses this constructor when it wraps an existing Java object
        /// by its handle.
        /// </summary>
        public LanguageItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {

        }

        public LanguageItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {

        }

        protected override void InitView(View itemView)
        {
            _languageNameTextView = itemView.FindViewById<TextView>(Resource.Id.languageNameTextView);
            _checkedImageView = itemView.FindViewById<ImageView>(Resource.Id.checkedImageView);
        }

        protected override void CreateBindingSet(
            MvxFluentBindingDescriptionSet<BindableViewHolder<LanguageItemViewModel>, LanguageItemViewModel>
                bindingSet)
        {
            bindingSet.Bind(_languageNameTextView).To(vm => vm.NativeName);
            // The check image's visibility follows the boolean IsSelected, so only the selected
            // language shows the mark.
            bindingSet.Bind(_checkedImageView).For(v => v.BindVisible()).To(vm => vm.IsSelected);
        }
    }
}
