/*
 * Adds an optional trailing loading row to a bindable RecyclerView adapter for paged lists. When
 * IsNextPageLoading is true and NextPageLoadingLayoutId is positive, ItemCount grows by one. The
 * extra position, which equals the base item count, reports LoaderViewType, inflates the loading
 * layout into a LoadingViewHolder, and is skipped during binding. The attach, detach and recycle
 * callbacks bypass the base class for that holder, so per-item logic never receives it.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.ViewHolders;
using RENRILIO.UI.Platforms.Droid.Adapters;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.Adapters
{
    public class EndlessRecyclerViewBindableAdapter : RecyclerViewBindableAdapter
    {
        /// <summary>
        /// GetItemViewType returns this for the loader row, and OnCreateViewHolder matches it again
        /// to choose the inflation path.
        /// </summary>
        public const int LoaderViewType = -1;
        private bool _isNextPageLoading;

        public EndlessRecyclerViewBindableAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
        }

        public EndlessRecyclerViewBindableAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int NextPageLoadingLayoutId { get; set; }
        
        /// <summary>
        /// The loader row sits right after the last real item. For example, with 10 items,
        /// positions 0 to 9 are data and position 10 is the loader.
        /// </summary>
        protected int IndexForLoadMoreView => base.ItemCount;
        
        protected virtual bool CanShowNextPageLoadingViewHolder => NextPageLoadingLayoutId > 0 && IsNextPageLoading;

        public virtual bool IsNextPageLoading
        {
            get => _isNextPageLoading;
            set
            {
                _isNextPageLoading = value;
                // The whole list is refreshed on the main thread because ItemCount changes by one
                // when this flag flips. The setter notifies even when the new value equals the old
                // one.
                Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(NotifyDataSetChanged);
            }
        }


        public override int ItemCount
        {
            get
            {
                var nativeItemsCount = base.ItemCount;
                if (CanShowNextPageLoadingViewHolder)
                {
                    nativeItemsCount++;
                }

                return nativeItemsCount;
            }
        }

        public override int GetItemViewType(int position)
        {
            if (CanShowNextPageLoadingViewHolder && position == IndexForLoadMoreView)
            {
                return LoaderViewType;
            }

            return base.GetItemViewType(position);
        }


        public override long GetItemId(int position)
        {
            if (CanShowNextPageLoadingViewHolder && position == IndexForLoadMoreView)
            {
                // The loader row uses its layout id as its item id.
                return NextPageLoadingLayoutId;
            }

            return base.GetItemId(position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == LoaderViewType)
            {
                var inflater = LayoutInflater.From(parent.Context);
                var loaderView = inflater.Inflate(NextPageLoadingLayoutId, parent, false);
                return new LoadingViewHolder(loaderView);
            }

            return base.OnCreateViewHolder(parent, viewType);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            if (CalculateShouldSkipNonItemViewHolder(holder))
            {
                return;
            }

            base.OnViewAttachedToWindow(holder);
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            if (CalculateShouldSkipNonItemViewHolder(holder))
            {
                return;
            }

            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (CalculateShouldSkipNonItemViewHolder(holder))
            {
                return;
            }

            base.OnViewRecycled(holder);
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (CanShowNextPageLoadingViewHolder && position == IndexForLoadMoreView)
            {
                return;
            }

            base.OnBindViewHolder(holder, position);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            // This overload does not look at the loader flags. Any position at or past the base
            // count is left unbound.
            if (position >= base.ItemCount)
            {
                return;
            }

            base.OnBindViewHolder(holder, position, payloads);
        }

        protected virtual bool CalculateShouldSkipNonItemViewHolder(Java.Lang.Object holder)
        {
            // Subclasses can override this to keep more holder types out of the base attach,
            // detach and recycle handling.
            return holder is LoadingViewHolder;
        }
    }
}
