/*
 * Makes a window full screen. It sets the window's Fullscreen flag and system UI flags that hide
 * the status and navigation bars and lay out content as if the bars were absent. ImmersiveSticky
 * lets a swipe show the bars briefly before they hide again.
 */
using Android.Views;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class WindowExtensions
    {
        public static void EnterFullScreen(this Window window)
        {
            window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            // The flags are cast because this property is typed as StatusBarVisibility in the
            // Android bindings.
            window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.LowProfile
                                                  | SystemUiFlags.HideNavigation
                                                  | SystemUiFlags.Fullscreen
                                                  | SystemUiFlags.LayoutHideNavigation
                                                  | SystemUiFlags.LayoutFullscreen
                                                  | SystemUiFlags.Immersive
                                                  | SystemUiFlags.ImmersiveSticky);
        }
    }
}
