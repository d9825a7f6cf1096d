/*
 * Names of the custom MvvmCross binding targets used by the Android views, kept as constants so
 * every place that refers to a target spells it the same way.
 */
using MvvmCross.Platforms.Android.Binding;

namespace Assistant.Droid.Bindings
{
	public static class BindingConstants
    {
        /// <summary>
        /// Each value comes from nameof, so the string always equals the constant's own name.
        /// Renaming a constant therefore changes the binding name, and any binding written as
        /// literal text must change with it.
        /// </summary>
        public const string CompoundDrawableStart = nameof(CompoundDrawableStart);
        public const string CompoundDrawableEnd = nameof(CompoundDrawableEnd);
        public const string CompoundDrawableTint = nameof(CompoundDrawableTint);
        public const string BackgroundTint = nameof(BackgroundTint);
        public const string BadgeDrawableVisible = nameof(BadgeDrawableVisible);

        public const string EditTextFocusLost = nameof(EditTextFocusLost);
        public const string MaterialButtonToggleGroupItems = nameof(MaterialButtonToggleGroupItems);
        public const string MaterialButtonToggleGroupCheckedButton = nameof(MaterialButtonToggleGroupCheckedButton);

        public const string WebViewTextHtml = nameof(WebViewTextHtml);

        public const string ImageViewTintBinding = nameof(ImageViewTintBinding);

        public const string MvxCachedImageWithPlaceholder = nameof(MvxCachedImageWithPlaceholder);

        public const string ChipGroupItems = nameof(ChipGroupItems);
        public const string ChipGroupFilterItems = nameof(ChipGroupFilterItems);

        public const string ChipGroupEnabled = nameof(ChipGroupEnabled);

        public const string LinearProgressIndicatorTrackColor = nameof(LinearProgressIndicatorTrackColor);
    }
}
