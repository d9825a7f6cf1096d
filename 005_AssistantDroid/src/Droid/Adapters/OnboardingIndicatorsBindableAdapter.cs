/*
 * Sizes each onboarding indicator so that together they fill the screen width. On every bind it
 * takes the display width, subtracts the tiny margin between each pair of items and the default
 * margin on both sides, and splits what remains evenly among ItemCount items.
 */
using Android.App;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.Adapters
{
    public class OnboardingIndicatorsBindableAdapter : RecyclerViewBindableAdapter
    {
        public OnboardingIndicatorsBindableAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext) { }
        public OnboardingIndicatorsBindableAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            DisplayMetrics metrics = Application.Context.Resources.DisplayMetrics;

            int spacesInBetweenIndicators = Resource.Dimension.layout_margin_tiny.GetIntDimen() * (ItemCount - 1);
            int sidePaddingIndicators = Resource.Dimension.layout_margin_default.GetIntDimen() * 2;

            // Integer division drops the remainder. For example, a 1080 px display with 5 items, a
            // tiny margin of 4 and a default margin of 16 gives (1080 - 16 - 32) / 5 = 206.
            holder.ItemView.LayoutParameters.Width = (metrics.WidthPixels - spacesInBetweenIndicators - sidePaddingIndicators) / ItemCount;
        }
    }
}
