/*
 * Supplies typed names for custom MvvmCross target bindings, so fluent binding code can call
 * something like view.BindBackgroundTint() instead of writing a bare string. Each method ignores
 * its receiver and returns a fixed name; the receiver type only limits which views offer the
 * method. A returned name has to equal the name a factory was registered under so that MvvmCross
 * picks that factory. Examples are "BackgroundTint", "BadgeDrawableVisible", "ChipGroupItems",
 * "ChipGroupFilterItems" and "ChipGroupEnabled", registered in the Register methods of the binding
 * classes.
 */
using Android.Widget;
using Google.Android.Material.Button;
using Android.Views;
using Google.Android.Material.Badge;
using Google.Android.Material.Chip;
using Google.Android.Material.ProgressIndicator;
using Android.Graphics;
using Android.Content.Res;
using Android.Text;
using FFImageLoading.Cross;
using Google.Android.Material.Shape;
using RENRILIO.UI.Platforms.Droid.Extensions;
using static Android.Views.ViewGroup;
using Assistant.ViewModel.Abstract;
using MvvmCross.WeakSubscription;

namespace Assistant.Droid.Bindings;

public static class BindingExtensions
{
    public static string BindDrawableTint(this TextView textView)
    {
        return "CompoundDrawableTint";
    }

    public static string BindCompoundDrawableStart(this TextView textView)
    {
        return "CompoundDrawableStart";
    }

    public static string BindCompoundDrawableEnd(this TextView textView)
    {
        return "CompoundDrawableEnd";
    }

    /// <summary>
    /// Pairs with BadgeDrawableVisibleBinding, which sets the badge's visibility from a bool.
    /// </summary>
    public static string BindVisible(this BadgeDrawable menuItem)
    {
        return "BadgeDrawableVisible";
    }

    public static string BindFocusLost(this EditText editText)
    {
        return "EditTextFocusLost";
    }

    public static string BindItems(this MaterialButtonToggleGroup materialButtonToggleGroup)
    {
        return "MaterialButtonToggleGroupItems";
    }

    public static string BindCheckedButton(this MaterialButtonToggleGroup materialButtonToggleGroup)
    {
        return "MaterialButtonToggleGroupCheckedButton";
    }

    public static string BindHtml(this Android.Webkit.WebView webView)
    {
        return "WebViewTextHtml";
    }

    public static string BindTint(this ImageView imageView)
    {
        return "ImageViewTintBinding";
    }

    public static string BindProductImageWithPlaceholder(this MvxCachedImageView imageView)
    {
        return "MvxCachedImageWithPlaceholder";
    }

    /// <summary>
    /// Accepts any View, matching BackgroundTintBinding, which registers its factory for View
    /// targets.
    /// </summary>
    public static string BindBackgroundTint(this View imageView)
    {
        return "BackgroundTint";
    }

    public static string BindChipItems(this ChipGroup chipGroup)
    {
        return "ChipGroupItems";
    }

    /// <summary>
    /// Pairs with ChipGroupFilterItemsBinding, which rebuilds the group's chips from a dictionary
    /// of filter items.
    /// </summary>
    public static string BindChipFilterItems(this ChipGroup chipGroup)
    {
        return "ChipGroupFilterItems";
    }

    public static string BindChipGroupEnabled(this ChipGroup materialButtonToggleGroup)
    {
        return "ChipGroupEnabled";
    }

    public static string BindLinearProgressTrackColor(this LinearProgressIndicator progressIndicator)
    {
        return "LinearProgressIndicatorTrackColor";
    }
}
