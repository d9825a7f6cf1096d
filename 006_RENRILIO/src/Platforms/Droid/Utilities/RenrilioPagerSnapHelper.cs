/*
 * Pager snap helper that reports the position a fling will settle on to an optional callback, then
 * returns that position unchanged to RecyclerView. The reported value can be
 * RecyclerView.NoPosition when the base finds no target.
 */
using System;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

namespace RENRILIO.UI.Platforms.Droid.Utilities
{
    public class RenrilioPagerSnapHelper : PagerSnapHelper
    {
        private readonly Action<int>? onSnapToPosition;

        public RenrilioPagerSnapHelper(Action<int>? onSnapToPosition)
        {
            this.onSnapToPosition = onSnapToPosition;
        }

        protected RenrilioPagerSnapHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override int FindTargetSnapPosition(RecyclerView.LayoutManager? layoutManager, int velocityX, int velocityY)
        {
            var position = base.FindTargetSnapPosition(layoutManager, velocityX, velocityY);

            onSnapToPosition?.Invoke(position);

            return position;
        }
    }
}
