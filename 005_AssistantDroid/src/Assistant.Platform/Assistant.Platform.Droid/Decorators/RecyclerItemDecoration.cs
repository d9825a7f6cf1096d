/*
 * Adds configurable spacing between RecyclerView items, leaving no space on the outer edges of the
 * first and last items.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Decorators
{
    public class RecyclerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _startSpace;
        private readonly int _endSpace;
        private readonly int _topSpace;
        private readonly int _bottomSpace;

        public RecyclerItemDecoration(int startSpace = 0, int endSpace = 0, int topSpace = 0, int bottomSpace = 0)
        {
            _startSpace = startSpace;
            _endSpace = endSpace;
            _topSpace = topSpace;
            _bottomSpace = bottomSpace;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // -1 is RecyclerView.NoPosition, returned when the view no longer maps to an adapter
            // item, so such views get no offsets.
            var childAdapterPosition = parent.GetChildAdapterPosition(view);
            if (childAdapterPosition == -1)
            {
                return;
            }

            // With three items, position 0 gets only right and bottom, position 1 gets all four
            // sides, and position 2 gets only left and top. A lone item gets no spacing, because
            // it is both first and last.
            if (childAdapterPosition != 0)
            {
                outRect.Left = _startSpace;
            }

            if (childAdapterPosition < parent.GetAdapter().ItemCount - 1)
            {
                outRect.Right = _endSpace;
            }

            if (childAdapterPosition > 0)
            {
                outRect.Top = _topSpace;
            }

            if (childAdapterPosition < parent.GetAdapter().ItemCount - 1)
            {
                outRect.Bottom = _bottomSpace;
            }
        }
    }
}
