/*
 * Binds a badge row whose single text view shows the badge title, a background tint, a text colour
 * and a start-side drawable, all derived from the view model's Badge value. InitView looks up the
 * text view and weakly subscribes to its TextChanged event. It must run before CreateBindingSet,
 * which binds to that view. Each text change resets the gap between the drawable and the text, and
 * Dispose releases the subscription.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Droid.Bindings;
using Assistant.Droid.Converters;
using Assistant.ViewModel;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.WeakSubscription;
using System;

namespace Assistant.Droid.ViewHolders
{
    public class BadgeItemViewHolder : BindableViewHolder<BadgeItemViewModel>
    {
        /// <summary>
        /// Handle of the weak TextChanged subscription, kept only so Dispose can release it.
        /// </summary>
        private IDisposable? _textChangedSubscription;
        private TextView? _badgeTextView;

        public BadgeItemViewHolder(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        { }

        public BadgeItemViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        { }

        protected override void Dispose(bool disposing)
        {
            // An explicit dispose releases the managed subscription. Clearing the field means a
            // second dispose does not touch it again.
            if (disposing)
            {
                _textChangedSubscription?.Dispose();
                _textChangedSubscription = null;
            }
            base.Dispose(disposing);
        }

        protected override void InitView(View itemView)
        {
            _badgeTextView = itemView.FindViewById<TextView>(Resource.Id.badgeTextView);

            _textChangedSubscription = _badgeTextView.WeakSubscribe<TextView, Android.Text.TextChangedEventArgs>(
                        nameof(TextView.TextChanged),
                        BadgeTextChanged);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<BadgeItemViewModel>, BadgeItemViewModel> itemSet)
        {
            itemSet
                .Bind(_badgeTextView)
                    .For(v => v.BindBackgroundTint())
                    .To(vm => vm.Badge)
                    .WithConversion<EnumToColorConverter>();

            // Uses the same Badge source and converter as the background tint, but passes true as
            // the converter parameter for the text colour.
            itemSet
                .Bind(_badgeTextView)
                    .For(v => v.BindTextColor())
                    .To(vm => vm.Badge)
                    .WithConversion<EnumToColorConverter>(true);

            itemSet
                .Bind(_badgeTextView)
                    .To(vm => vm.Title);

            itemSet
                .Bind(_badgeTextView)
                .For(v => v.BindCompoundDrawableStart())
                .To(vm => vm.Badge)
                .WithConversion<BadgeToDrawableIdConverter>(true);
        }

        private void BadgeTextChanged(object sender, TextChangedEventArgs args)
        {
            // When there is text, the drawable gets the padding dimension. When the text is null
            // or empty, the padding drops to zero, so an icon on its own has no gap beside it.
            if (!string.IsNullOrEmpty(_badgeTextView.Text))
            {
                _badgeTextView.CompoundDrawablePadding = Resource.Dimension.h3_5_padding.GetIntDimen();
            }
            else
            {
                _badgeTextView.CompoundDrawablePadding = 0;
            }
        }
    }
}
