/*
 * Recycler view with endless scrolling. A scroll listener calls LoadNextPageCommand through its
 * LoadMoreAction, and a loading row is shown through an EndlessRecyclerViewBindableAdapter.
 * HasNextPage attaches the listener when true and detaches it when false, so no page load is
 * requested after the last page. NextPageLoadingLayoutId goes to the current adapter and to every
 * adapter later set or swapped in, while IsNextPageLoading goes only to the adapter present when
 * it is set. Other adapter types ignore both. A LinearLayoutManager is installed at construction.
 */
using System;
using System.Windows.Input;

using Android.Content;
using Android.Util;
using AndroidX.RecyclerView.Widget;

using MvvmCross.DroidX.RecyclerView;

using Assistant.Droid.Adapters;
using Assistant.Droid.Listeners;

using RENRILIO.Commands;

namespace Assistant.Droid.Views.Controls
{
    [Android.Runtime.Register("assistant.EndlessRecyclerView")]
    public class EndlessRecyclerView : MvxRecyclerView
    {
        public const int DefaultStyle = -1;

        private EndlessScrollChangedListener _scrollChangedListener;

        private bool _hasNextPage;
        private int _nextPageLoadingLayoutId;
        private bool _isNextPageLoading;

        protected EndlessRecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The chained constructors end in the three-argument one, which is the only constructor
        /// that calls Initialize.
        /// </summary>
        public EndlessRecyclerView(Context context) : this(context, null) { }
        public EndlessRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, DefaultStyle) { }

        public EndlessRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        public ISafeAsyncCommand LoadNextPageCommand { get; set; }

        public bool HasNextPage
        {
            get => _hasNextPage;
            set
            {
                // An unchanged value returns early, so the same listener is never added twice.
                if (_hasNextPage == value)
                {
                    return;
                }

                _hasNextPage = value;
                SetOnScrollListenerState();
            }
        }

        public int NextPageLoadingLayoutId
        {
            get => _nextPageLoadingLayoutId;
            set
            {
                _nextPageLoadingLayoutId = value;

                // GetAdapter can return null before any adapter is set. The type check in
                // AttachLoaderLayout then does nothing, and the id is applied later from
                // SetAdapter.
                var adapter = GetAdapter();
                AttachLoaderLayout(adapter);
            }
        }

        public bool IsNextPageLoading
        {
            get => _isNextPageLoading;
            set
            {
                _isNextPageLoading = value;

                var adapter = GetAdapter();
                ShowLoadingView(adapter, _isNextPageLoading);
            }
        }

        public override void SetAdapter(Adapter adapter)
        {
            // The id is pushed before base.SetAdapter, so the adapter already has the loader
            // layout when the view starts using it.
            AttachLoaderLayout(adapter);

            base.SetAdapter(adapter);
        }

        public override void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews)
        {
            AttachLoaderLayout(adapter);

            base.SwapAdapter(adapter, removeAndRecycleExistingViews);
        }

        private void AttachLoaderLayout(Adapter adapter)
        {
            if (adapter is EndlessRecyclerViewBindableAdapter endlessAdapter)
            {
                endlessAdapter.NextPageLoadingLayoutId = NextPageLoadingLayoutId;
            }
        }

        private void ShowLoadingView(Adapter adapter, bool isLoading)
        {
            if (adapter is EndlessRecyclerViewBindableAdapter endlessAdapter)
            {
                endlessAdapter.IsNextPageLoading = isLoading;
            }
        }

        private void SetOnScrollListenerState()
        {
            if (_hasNextPage)
            {
                AddOnScrollListener(_scrollChangedListener);
            }
            else
            {
                RemoveOnScrollListener(_scrollChangedListener);
            }
        }

        private void Initialize(Context context)
        {
            _scrollChangedListener = new EndlessScrollChangedListener
            {
                LoadMoreAction = OnLoadMore
            };

            var layoutManager = new LinearLayoutManager(context);
            SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// The call goes through the ICommand interface, and a null command means nothing runs.
        /// </summary>
        private void OnLoadMore()
        {
            ((ICommand)LoadNextPageCommand)?.Execute(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears both scroll hooks and the listener's callback, so after disposal the
                // listener holds no reference back to this view.
                SetOnScrollChangeListener(null);
                RemoveOnScrollListener(_scrollChangedListener);

                if (_scrollChangedListener != null)
                {
                    _scrollChangedListener.LoadMoreAction = null;
                }

                _scrollChangedListener = null;
            }
            base.Dispose(disposing);
        }
    }
}
