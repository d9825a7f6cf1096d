/*
 * ViewPager that can block user swiping and that reports page changes as a CurrentItem property
 * change for binding. Every constructor, including the JNI one, registers a
 * CurrentPageChangedListener that raises PropertyChanged for CurrentItem when a page is selected.
 * Disposal clears all page change listeners. While SwipeLocked is true, touch handling, touch
 * interception and horizontal scroll checks all return false.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;
using RENRILIO.UI.Platforms.Droid.Listeners;

namespace RENRILIO.UI.Platforms.Droid.Views.Controls
{
    [Register("renrilio.LockableViewPager")]
    public class LockableViewPager : ViewPager, INotifyPropertyChanged
    {
        private bool swipeLocked;

        public LockableViewPager(Context context) : base(context)
        {
            Init();
        }

        public LockableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        protected LockableViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public bool SwipeLocked
        {
            get => swipeLocked;
            // Setting this raises no PropertyChanged, so bindings can only push values into it.
            set => swipeLocked = value;
        }

        /// <summary>
        /// Only user touch is blocked; setting CurrentItem in code still changes pages.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent? e) => !SwipeLocked && base.OnTouchEvent(e);

        public override bool OnInterceptTouchEvent(MotionEvent ev) => !SwipeLocked && base.OnInterceptTouchEvent(ev);

        public override bool CanScrollHorizontally(int direction) => !SwipeLocked && base.CanScrollHorizontally(direction);

        public virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearOnPageChangeListeners();
            }
            base.Dispose(disposing);
        }

        private void Init()
        {
            AddOnPageChangeListener(new CurrentPageChangedListener(CurrentItemChanged));
        }

        private void CurrentItemChanged()
        {
            OnPropertyChanged(nameof(CurrentItem));
        }
    }
}
