using Android.Views;

namespace Assistant.Droid.Listeners
{
    /// <summary>
    /// Shows the "scroll to top" view while the scroll view is scrolled down, hides it at the top.
    /// </summary>
    public class ScrollViewOnScrollToTopListener : Java.Lang.Object, View.IOnScrollChangeListener
    {
        private readonly View _scrollToTopView;

        public ScrollViewOnScrollToTopListener(View scrollToTopView)
        {
            _scrollToTopView = scrollToTopView;
        }

        public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            if (_scrollToTopView == null)
            {
                return;
            }

            _scrollToTopView.Visibility = scrollY > 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
