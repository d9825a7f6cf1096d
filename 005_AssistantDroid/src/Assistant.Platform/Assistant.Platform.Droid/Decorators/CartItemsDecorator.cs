using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Extensions;

namespace Assistant.Droid.Decorators
{
    /// <summary>
    /// Spaces the items of a vertical list: <c>endPadding</c> dp after each item but the last,
    /// <c>bottomPadding</c> dp below the last one.
    /// </summary>
    public class CartItemsDecorator : RecyclerView.ItemDecoration
    {
        private readonly int _endPadding;
        private readonly int _bottomPadding;

        public CartItemsDecorator(int endPadding, int bottomPadding)
        {
            _endPadding = endPadding.ToDp();
            _bottomPadding = bottomPadding.ToDp();
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var childAdapterPosition = parent.GetChildAdapterPosition(view);
            if (childAdapterPosition == RecyclerView.NoPosition)
            {
                return;
            }

            var itemCount = parent.GetAdapter()?.ItemCount ?? 0;

            outRect.Bottom = childAdapterPosition == itemCount - 1 ? _bottomPadding : _endPadding;
        }
    }
}
