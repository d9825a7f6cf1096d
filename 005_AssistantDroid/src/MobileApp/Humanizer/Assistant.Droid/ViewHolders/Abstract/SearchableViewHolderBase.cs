/*
 * Base view holder for searchable list rows: it looks up a title text view and a check-mark image,
 * binds the formatted title through a converter that is given a background-color span, and shows
 * the check mark while the item is selected. The bindings read the span and views that InitView
 * stores, so InitView must have run before CreateBindingSet.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.Abstract;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class SearchableViewHolderBase<T> : BindableViewHolder<T> where T : SearchableItemViewModel
    {
        protected ImageView CheckedImageView;

        protected SearchableViewHolderBase(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        protected SearchableViewHolderBase(View itemView, IMvxAndroidBindingContext context)
           : base(itemView, context)
        {
        }

        protected BackgroundColorSpan HighlightedSearchTextAppearanceSpan { get; set; }
        protected TextView TitleTextView { get; set; }

        protected override void InitView(View itemView)
        {
            // Creates the span before the views are found, because the binding set passes this
            // same span instance to the converter.
            InitResources();

            TitleTextView = itemView.FindViewById<TextView>(Resource.Id.tvTitle);
            CheckedImageView = itemView.FindViewById<ImageView>(Resource.Id.ivChecked);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<T>, T> itemSet)
        {
            itemSet.Bind(TitleTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.FormattedTitle)
                .WithConversion<StringToSpannableStringConverter>(new[] { HighlightedSearchTextAppearanceSpan });

            // Visibility follows IsSelected, so the check mark shows only for selected items.
            itemSet.Bind(CheckedImageView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelected);
        }

        private void InitResources()
        {
            // Resolves the highlight color resource to a color value once per holder.
            var highlightColor = Droid.Resource.Color.SearchResultsHighlightColor.GetColor();

            HighlightedSearchTextAppearanceSpan = new BackgroundColorSpan(highlightColor);
        }
    }
}
