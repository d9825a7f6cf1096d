/*
 * Binds one category row of the transport document creation list to its item view model. InitView
 * looks up the title, description and container views, and CreateBindingSet then binds those
 * fields, so InitView must have run before the bindings are built. IsEnabled drives both the
 * description text color and the container background tint, each picked from a pair of color
 * resources. Tapping the container runs EditCommand.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.Bindings;
using Assistant.Extensions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class TransportDocumentCategoryViewHolder : BindableViewHolder<TransportDocumentCategoryItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _descriptionTextView;
        private LinearLayout _categoryContainer;

        /// <summary>
        /// Constructor taking a JNI handle and ownership flag, used by the Xamarin.Android runtime
        /// when it needs a managed peer for an existing Java object; it does no view setup of its
        /// own.
        /// </summary>
        public TransportDocumentCategoryViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public TransportDocumentCategoryViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.textView_title);
            _descriptionTextView = itemView.FindViewById<TextView>(Resource.Id.textView_description);
            _categoryContainer = itemView.FindViewById<LinearLayout>(Resource.Id.container_categoryContainer);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TransportDocumentCategoryItemViewModel>, TransportDocumentCategoryItemViewModel> itemSet)
        {
            itemSet.Bind(_titleTextView)
                .To(vm => vm.Title);
            // The description view has two bindings: its color follows IsEnabled here and its text
            // comes from Description below.
            itemSet.Bind(_descriptionTextView)
                .For(v => v.BindTextColor())
                .To(vm => vm.IsEnabled)
                .WithBoolConversion(Resource.Color.tertiary.GetColor(), Resource.Color.secondary.GetColor());
            itemSet.Bind(_descriptionTextView)
                .To(vm => vm.Description);
            // The click binding sits on the container, so the tap target is the whole category
            // block rather than a single text view.
            itemSet.Bind(_categoryContainer)
                .For(v => v.BindClick())
                .To(vm => vm.EditCommand);
            // The same IsEnabled flag that colors the description also tints this background, so a
            // disabled category changes text color and background together.
            itemSet.Bind(_categoryContainer)
                .For(v => v.BindBackgroundTint())
                .To(vm => vm.IsEnabled)
                .WithBoolConversion(Resource.Color.transport_dokuments_category_active_background.GetColor(), Resource.Color.transport_dokuments_category_not_active_background.GetColor());
        }
    }
}
