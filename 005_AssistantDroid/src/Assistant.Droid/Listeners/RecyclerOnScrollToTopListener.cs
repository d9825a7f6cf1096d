using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.Listeners
{
    /// <summary>
    /// Shows the "scroll to top" view while the list is scrolled down, hides it when the first item is visible.
    /// </summary>
    public class RecyclerOnScrollToTopListener : RecyclerView.OnScrollListener
    {
        private readonly View _scrollToTopView;

        public RecyclerOnScrollToTopListener(View scrollToTopView)
        {
            _scrollToTopView = scrollToTopView;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            if (_scrollToTopView == null || recyclerView.GetLayoutManager() is not LinearLayoutManager layoutManager)
            {
                return;
            }

            var isScrolledDown = layoutManager.FindFirstVisibleItemPosition() > 0;
            _scrollToTopView.Visibility = isScrolledDown ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
