/*
 * Page-change listener that calls a parameterless action each time a ViewPager selects a page,
 * after the base handler runs and without passing the position; LockableViewPager uses it to
 * announce CurrentItem changes.
 */
using System;
using AndroidX.ViewPager.Widget;

namespace RENRILIO.UI.Platforms.Droid.Listeners
{
    public class CurrentPageChangedListener : ViewPager.SimpleOnPageChangeListener
    {
        private readonly Action currentPageChanged;

        public CurrentPageChangedListener(Action currentPageChanged)
        {
            this.currentPageChanged = currentPageChanged;
        }

        public override void OnPageSelected(int position)
        {
            base.OnPageSelected(position);
            currentPageChanged.Invoke();
        }
    }
}
