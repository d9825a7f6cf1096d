/*
 * Shows a validation info row with a plain title and a formatted message.
 * StringToSpannableStringConverter turns the message string into spannable text and receives one
 * TextAppearanceSpan as its parameter. InitView creates that span through InitResources. It must
 * run before CreateBindingSet, because the span object is captured in the converter parameter
 * array when the binding is built.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Droid.Converters;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Documents.Validating;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.ViewHolders.Validating
{
    public class ValidationDetailsInfoItemViewHolder : BindableViewHolder<ValidationDetailsInfoItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _messageTextView;
        /// <summary>
        /// One span per holder, built once and reused for every message this holder binds.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;

        public ValidationDetailsInfoItemViewHolder(System.IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        { }

        public ValidationDetailsInfoItemViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        { }

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _messageTextView = itemView.FindViewById<TextView>(Resource.Id.messageTextView);

            InitResources();
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<ValidationDetailsInfoItemViewModel>, ValidationDetailsInfoItemViewModel> itemSet)
        {
            itemSet
                .Bind(_titleTextView)
                    .For(v => v.Text)
                    .To(vm => vm.Title);

            itemSet
                .Bind(_messageTextView)
                    .For(v => v.BindTextFormatted())
                    .To(vm => vm.Message)
                    .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan });
        }

        private void InitResources()
        {
            // Uses the roboto_medium font resource, bold style and the h5_5_text_size dimension as
            // the size. Both colour arguments are left at their default, so only family, style and
            // size are given.
            _documentNameSpan = new TextAppearanceSpan(
                "@font/roboto_medium",
                TypefaceStyle.Bold,
                Resource.Dimension.h5_5_text_size.GetIntDimen(),
                default,
                default
            );
        }
    }
}
