/*
 * Spaces the cells of a grid RecyclerView by column. The outer columns get a margin on their outer
 * side and half the spacing on their inner side, so two neighbouring halves make one full gap.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Decorators
{
    public class GridLayoutMultipleItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _columnsCount;
        private readonly int _verticalSpacing;
        private readonly int _horizontalSpacing;
        private readonly int _horizontalMargin;

        public GridLayoutMultipleItemDecoration(int columnsCount, int verticalSpacing, int horizontalSpacing,
            int horizontalMargin)
        {
            _columnsCount = columnsCount;
            _verticalSpacing = verticalSpacing;
            _horizontalSpacing = horizontalSpacing;
            _horizontalMargin = horizontalMargin;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // No offsets are applied while the adapter is missing or empty.
            var itemCount = parent.GetAdapter()?.ItemCount ?? 0;
            if (itemCount == 0)
            {
                return;
            }

            // SpanIndex is the column within the row, so the list needs a GridLayoutManager. With
            // margin 16 and spacing 8, the first column gets left 16 and right 4, middle columns
            // get 4 and 4, and the last column gets 4 and 16. A single column always takes the
            // first branch, and odd spacing loses one pixel to the halving.
            var position = ((GridLayoutManager.LayoutParams)view.LayoutParameters!).SpanIndex;

            outRect.Top = _verticalSpacing;

            if (position == 0)
            {
                outRect.Left = _horizontalMargin;
                outRect.Right = _horizontalSpacing / 2;
            }
            else if (position == _columnsCount - 1)
            {
                outRect.Left = _horizontalSpacing / 2;
                outRect.Right = _horizontalMargin;
            }
            else
            {
                outRect.Left = _horizontalSpacing / 2;
                outRect.Right = _horizontalSpacing / 2;
            }
        }
    }
}
