/*
 * Nested scroll view that runs a load-next-page command when scrolling nears the bottom of its
 * first child, and shows a progress bar while that command runs. On attach it listens to its own
 * scroll changes and resubscribes to the command's PropertyChanged. It also finds the progress bar
 * by ProgressBarResourceId and captures its first child. Detach removes both subscriptions.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using RENRILIO.Commands;

namespace RENRILIO.UI.Platforms.Droid.Views.Controls
{
    [Register("renrilio.PaginatedNestedScrollView")]
    public class PaginatedNestedScrollView : NestedScrollView, NestedScrollView.IOnScrollChangeListener
    {
        /// <summary>
        /// Fraction of the child's height that the visible bottom edge must reach before the next
        /// page is requested.
        /// </summary>
        private const double PercentToScroll = 0.9;
        private ISafeAsyncCommand? loadNextPageCommand;
        private ProgressBar? progressBar;
        private View? childView;

        public PaginatedNestedScrollView(Context? context) : base(context)
        {
        }

        public PaginatedNestedScrollView(Context? context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public PaginatedNestedScrollView(Context? context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected PaginatedNestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ISafeAsyncCommand? LoadNextPageCommand
        {
            get => loadNextPageCommand;
            set
            {
                loadNextPageCommand = value;
                if (loadNextPageCommand is not null)
                {
                    loadNextPageCommand.PropertyChanged += OnLoadNextPageCommandPropertyChanged;
                }
            }
        }

        public int ProgressBarResourceId { get; set; }

        public void OnScrollChange(NestedScrollView? nestedScrollView, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            var scrollDown = scrollY + nestedScrollView.Height;
            // Example: a child 2000 tall, a view 800 tall and scrollY 1000 give 1800 against 1800,
            // so the command runs; with no captured child this value is null and the comparison is
            // false.
            var distanceToBottom = childView?.Height * PercentToScroll;

            if (scrollDown >= distanceToBottom && LoadNextPageCommand?.CanExecute(null) == true)
            {
                LoadNextPageCommand?.ExecuteAsync();
            }
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            SetOnScrollChangeListener(this);
            if (loadNextPageCommand is not null)
            {
                // The setter may already have subscribed, so removing first keeps a single
                // subscription.
                loadNextPageCommand.PropertyChanged -= OnLoadNextPageCommandPropertyChanged;
                loadNextPageCommand.PropertyChanged += OnLoadNextPageCommandPropertyChanged;
            }
            // ProgressBarResourceId must be set before attach; the bar is searched for among this
            // view's descendants.
            progressBar = FindViewById<ProgressBar>(ProgressBarResourceId);
            if (ChildCount > 0)
            {
                // The child is captured only here, so a child swapped in later is not measured.
                childView = GetChildAt(0);
            }
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            if (loadNextPageCommand is not null)
            {
                loadNextPageCommand.PropertyChanged -= OnLoadNextPageCommandPropertyChanged;
            }
            SetOnScrollChangeListener(null);
        }

        private void OnLoadNextPageCommandPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (progressBar != null && e.PropertyName == nameof(LoadNextPageCommand.IsExecuting))
            {
                // Visible while IsExecuting is true and Gone otherwise, reading the current
                // command rather than the event sender.
                progressBar.Visibility = LoadNextPageCommand?.IsExecuting == true ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}
