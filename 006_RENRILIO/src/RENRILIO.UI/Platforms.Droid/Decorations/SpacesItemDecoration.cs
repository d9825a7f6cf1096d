/*
 * Spacing for what reads as a two-column grid. Even adapter positions get right padding and odd
 * positions get left padding. Positions 0 and 1 get no top padding, and every item gets bottom
 * padding.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using RENRILIO.UI.Platforms.Droid.Extensions;

using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace RENRILIO.UI.Platforms.Droid.Decorations
{
    public class SpacesItemDecoration : ItemDecoration
    {
        readonly int space;

        public SpacesItemDecoration(int space)
        {
            // The constructor argument is converted with ToDp once and stored.
            this.space = space.ToDp();
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
        {
            var itemPosition = parent.GetChildAdapterPosition(view);
            // For example, position 3 gets top, bottom and left space; position 0 gets only bottom
            // and right space.
            if (itemPosition > 1)
                outRect.Top = space;

            outRect.Bottom = space;

            // A view with no adapter position gives -1, and -1 % 2 is -1, so it is treated as odd
            // and gets left space.
            var isEvenItem = itemPosition % 2 == 0;
            if (isEvenItem)
            {
                outRect.Right = space;
                return;
            }

            outRect.Left = space;
        }
    }
}
