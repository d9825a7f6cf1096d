/*
 * Reports keyboard visibility and height to subclasses through OnKeyboardChanged. InitView finds
 * the root container, and ExtendedOnCreate attaches a global layout listener to it. Each layout
 * pass then measures the bottom inset. If the container is missing, no listener is attached and
 * OnKeyboardChanged is never called.
 */
using Android.OS;
using Android.Views;
using AndroidX.Core.View;
using Assistant.Droid.Listeners;
using RENRILIO.ViewModel;

namespace Assistant.Droid.Views.Activities.Abstract;

public abstract class KeyboardAwareBaseActivity<TViewModel> : AssistantBaseActivity<TViewModel>
    where TViewModel : PageViewModel
{
    /// <summary>
    /// Minimum inset in pixels for the keyboard to count as shown.
    /// </summary>
    private const int KeyboardHeightThreshold = 100;
    private const int LegacyNavigationBarBreakpoint = 29;
    private const string NavigationBarSizeResource = "navigation_bar_height";
    private const string DimentionsResourceType = "dimen";
    private const string AndroidResourceType = "android";
    
    private GlobalLayoutListener _keyboardLayoutListener;
    private ViewGroup _root;

    protected KeyboardAwareBaseActivity(int layoutId)
        : base(layoutId)
    {
    }
    
    protected abstract void OnKeyboardChanged(bool visible, int height);
    
    protected override void InitView()
    {
        base.InitView();
        _root = FindViewById<ViewGroup>(Resource.Id.mainContainer);
    }

    protected override void ExtendedOnCreate(Bundle bundle)
    {
        _keyboardLayoutListener = new GlobalLayoutListener(OnKeyboardHeightChanged);
        _root?.ViewTreeObserver?.AddOnGlobalLayoutListener(_keyboardLayoutListener);
    }
    
    private void OnKeyboardHeightChanged()
    {
        var navigationBarHeight = 0;
        // Above SDK 29, the IME inset bottom is read directly. On older versions, the system
        // window bottom inset minus the platform navigation_bar_height dimension is used. If that
        // dimension is not found, the value stays 0.
        if ((int) Build.VERSION.SdkInt > LegacyNavigationBarBreakpoint)
        {
            navigationBarHeight = ViewCompat.GetRootWindowInsets(Window?.DecorView)?.GetInsets(WindowInsetsCompat.Type.Ime())?.Bottom ?? 0;
        }
        else
        {
            var resourceId = Resources.GetIdentifier(NavigationBarSizeResource, DimentionsResourceType, AndroidResourceType);
            if (resourceId > 0)
            {
                var androidNavBarHeight = Resources.GetDimensionPixelSize(resourceId);
                navigationBarHeight = ViewCompat.GetRootWindowInsets(Window?.DecorView).SystemWindowInsets.Bottom - androidNavBarHeight;
            }
        }

        // For example, an 850 px inset reports visible with height 850, while 40 px reports hidden
        // with height 40.
        var keyboardVisible = navigationBarHeight >= KeyboardHeightThreshold; 
        OnKeyboardChanged(keyboardVisible, navigationBarHeight);
    }
}
