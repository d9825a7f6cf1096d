/*
 * Abstract recycler row for a document list item: it finds the name, subtitle and date text views
 * plus a menu button, then binds them to the item view model. The name and creation date go
 * through StringToSpannableStringConverter, each with a text appearance span built from app
 * resources. The name is drawn in bold at the nameSizeBold size, and the date uses the secondary
 * text colour at the smallTime size. Clicking the menu button runs the view model's
 * ToggleMenuCommand, and subclasses can reach that button through MenuImageView.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Documents;
using Assistant.ViewModel.Abstract;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class DocumentBindableViewHolderBase<TEntity, TItemViewModel, TActionType> : BindableViewHolder<TItemViewModel>
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TItemViewModel : GenericDocumentItemBaseViewModel<TEntity, TActionType>
        where TActionType : struct
    {
        private TextAppearanceSpan _documentTypeSpan;
        private TextAppearanceSpan _timeTextAppearanceSpanSpan;
        private TextView _documentNameTextView;
        private TextView _clientPhoneTextView;
        private TextView _dateOfCreationTextView;

        protected DocumentBindableViewHolderBase(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        protected DocumentBindableViewHolderBase(View itemView, IMvxAndroidBindingContext context) : base(itemView, context) { }

        /// <summary>
        /// Exposed to subclasses and assigned in InitView from menuImageView.
        /// </summary>
        protected ImageButton MenuImageView { get; set; }

        protected override void InitView(View itemView)
        {
            // Spans are built before anything else because CreateBindingSet passes them as
            // converter parameters; had they not been created, the parameter arrays would hold
            // null.
            InitResources();
            _documentNameTextView = itemView.FindViewById<TextView>(Resource.Id.documentNameTextView);
            // The subtitle is shown in the view with id authorTextView.
            _clientPhoneTextView = itemView.FindViewById<TextView>(Resource.Id.authorTextView);
            _dateOfCreationTextView = itemView.FindViewById<TextView>(Resource.Id.dateTextView);
            MenuImageView = itemView.FindViewById<ImageButton>(Resource.Id.menuImageView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TItemViewModel>, TItemViewModel> itemSet)
        {
            itemSet.Bind(_documentNameTextView).For(v => v.BindTextFormatted()).To(vm => vm.Name).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentTypeSpan });
            itemSet.Bind(_clientPhoneTextView).For(v => v.Text).To(vm => vm.Subtitle);
            itemSet.Bind(_dateOfCreationTextView).For(v => v.BindTextFormatted()).To(vm => vm.CreatedAt).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });
            itemSet.Bind(MenuImageView).For(v => v.BindClick()).To(vm => vm.ToggleMenuCommand);
        }

        private void InitResources()
        {
            var resources = Application.Context.Resources;
            // GetDimension returns pixels as a float, and the cast drops the fraction, so 17.5
            // becomes 17.
            var nameSize = (int)resources.GetDimension(Resource.Dimension.nameSizeBold);
            _documentTypeSpan = new TextAppearanceSpan("@font/roboto_bold", TypefaceStyle.Bold, nameSize, null, null);

            var timeSize = (int)resources.GetDimension(Resource.Dimension.smallTime);
            _timeTextAppearanceSpanSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, timeSize, ColorStateList.ValueOf(Resource.Color.secondTextColor.GetColor()), null);
        }
    }
}
