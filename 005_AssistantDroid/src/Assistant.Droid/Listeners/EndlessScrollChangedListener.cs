/*
 * Works only with a LinearLayoutManager and looks only at downward scrolls, firing once the last
 * visible item is within three positions of the list's end.
 */
using System;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Listeners
{
    /// <summary>
    /// Asks for the next page when the list is scrolled down to its last items.
    /// </summary>
    public class EndlessScrollChangedListener : RecyclerView.OnScrollListener
    {
        private const int VisibleThreshold = 3;

        public Action LoadMoreAction { get; set; }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            // Upward scrolls, horizontal-only scrolls (dy is 0) and other layout managers are
            // ignored.
            if (dy <= 0 || recyclerView.GetLayoutManager() is not LinearLayoutManager layoutManager)
            {
                return;
            }

            var itemCount = layoutManager.ItemCount;
            var lastVisibleItemPosition = layoutManager.FindLastVisibleItemPosition();

            // Example: with 20 items, last visible position 17 gives 17 + 3 = 20 >= 20, so it
            // fires, while 16 does not. The check runs on every scroll event.
            if (itemCount > 0 && lastVisibleItemPosition + VisibleThreshold >= itemCount)
            {
                LoadMoreAction?.Invoke();
            }
        }
    }
}
