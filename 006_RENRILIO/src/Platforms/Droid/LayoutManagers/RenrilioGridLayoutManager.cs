/*
 * Grid layout manager that forces every item to a fixed size computed from its own width, its
 * column count and its spacing. The sizes are written into each child's layout params whenever
 * RecyclerView checks them, which is why CheckLayoutParams always returns true.
 */
using System;
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace RENRILIO.UI.Platforms.Droid.LayoutManagers
{
    public class RenrilioGridLayoutManager : GridLayoutManager
    {
        private readonly int columnsCount;
        private readonly int verticalSpacing;
        private readonly int horizontalSpacing;
        private readonly float heightMultiplier;

        public RenrilioGridLayoutManager(Context? context, int columnsCount = 2, int horizontalSpacing = 0, int verticalSpacing = 0, float heightMultiplier = 1)
            : base(context, columnsCount)
        {
            this.columnsCount = columnsCount;
            this.horizontalSpacing = horizontalSpacing;
            this.verticalSpacing = verticalSpacing;
            this.heightMultiplier = heightMultiplier;
        }

        public override bool CheckLayoutParams(RecyclerView.LayoutParams lp)
        {
            var width = GetItemWidth();
            lp.Width = width;
            lp.Height = GetItemHeight(width);
            return true;
        }

        private int GetItemWidth()
        {
            // Example: Width 1080, two columns and horizontal spacing 20 give 520; a columnsCount
            // of zero would throw on the division.
            var width = Width / columnsCount - horizontalSpacing;
            return width;
        }

        private int GetItemHeight(int width)
        {
            // Continuing the example with multiplier 1.5 and vertical spacing 10: round(780) - 10
            // = 770.
            var height = (int)Math.Round(width * heightMultiplier) - verticalSpacing;
            return height;
        }
    }
}
