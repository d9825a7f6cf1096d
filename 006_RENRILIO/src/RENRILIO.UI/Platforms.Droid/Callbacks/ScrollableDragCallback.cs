/*
 * An AppBarLayout behavior drag callback that accepts every drag, so the app bar can always be
 * dragged.
 */
using Android.Runtime;

using Google.Android.Material.AppBar;

using Java.Lang;
using Object = Java.Lang.Object;

namespace RENRILIO.UI.Platforms.Droid.Callbacks
{
    public class ScrollableDragCallback : AppBarLayout.Behavior.DragCallback
    {
        public ScrollableDragCallback() { }

        public ScrollableDragCallback(nint javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        public override bool CanDrag(Object @object) => true;
    }
}
