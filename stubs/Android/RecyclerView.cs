// Stand-in for AndroidX RecyclerView (Xamarin.AndroidX.RecyclerView): the list lays out its items through the adapter
// (view holders created per view type, recycled, bound per position) whenever the adapter reports a change; item
// decorations, layout managers, swipe helpers and snap helpers are kept and called where the list's user reaches them.
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int Horizontal = 0, Vertical = 1;
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

        /// <summary>At most this many items are laid out from the scroll position (the device scrolls to reach others).</summary>
        public static int MaxLaidOutItems { get; set; } = 60;

        Adapter _adapter;
        LayoutManager _layoutManager;
        readonly List<ItemDecoration> _decorations = new();
        readonly List<OnScrollListener> _scrollListeners = new();
        readonly Dictionary<int, List<ViewHolder>> _pool = new();
        readonly List<ViewHolder> _holders = new();
        readonly DataObserver _observer;
        bool _layoutPending;
        int _firstPosition;

        public RecyclerView(Context context) : base(context) { _observer = new DataObserver(this); }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new DataObserver(this); }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { _observer = new DataObserver(this); }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new DataObserver(this); }

        public bool HasFixedSize { get; set; }

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter) => SwapAdapter(adapter, true);

        /// <summary>
        /// The second argument is ignored here: existing holders are always recycled and the pool
        /// is cleared. On Android, passing false keeps the existing views for the new adapter to
        /// reuse.
        /// </summary>
        public virtual void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews)
        {
            if (_adapter == adapter) return;
            if (_adapter != null)
            {
                ClearItems();
                _adapter.UnregisterAdapterDataObserver(_observer);
                _adapter.OnDetachedFromRecyclerView(this);
            }
            _pool.Clear();
            _adapter = adapter;
            _firstPosition = 0;
            if (_adapter != null)
            {
                _adapter.RegisterAdapterDataObserver(_observer);
                _adapter.OnAttachedToRecyclerView(this);
            }
            RequestItemsLayout();
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            if (_layoutManager != null) _layoutManager.RecyclerView = null;
            _layoutManager = layout;
            if (layout != null) layout.RecyclerView = this;
            RequestItemsLayout();
        }

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);
        /// <summary>
        /// The index is clamped in this stub, so a negative one inserts first and one past the end
        /// inserts last. Android appends for a negative index and throws for an index past the end.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor, int index) => _decorations.Insert(Math.Clamp(index, 0, _decorations.Count), decor);
        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);
        internal ItemTouchHelper TouchHelper;
        internal SnapHelper SnapHelperValue;

        public virtual void ScrollToPosition(int position) => ScrollTo_(position);
        public virtual void SmoothScrollToPosition(int position) => ScrollTo_(position);

        /// <summary>Scroll so the item at the position is the first laid out (listeners see the scroll).</summary>
        internal void ScrollTo_(int position)
        {
            var count = _adapter?.ItemCount ?? 0;
            var target = Math.Clamp(position - MaxLaidOutItems / 2, 0, Math.Max(0, count - MaxLaidOutItems));
            if (position < _firstPosition || position >= _firstPosition + MaxLaidOutItems) _firstPosition = target;
            LayoutItems();
            // Every scroll reports dx 0 and dy 1 and ends at once, and SmoothScrollToPosition
            // jumps just as ScrollToPosition does. Android animates a smooth scroll and reports
            // the real pixel distances.
            foreach (var l in _scrollListeners.ToArray()) { l.OnScrollStateChanged(this, ScrollStateSettling); l.OnScrolled(this, 0, 1); l.OnScrollStateChanged(this, ScrollStateIdle); }
        }

        public int GetChildAdapterPosition(Android.Views.View child) => FindContainingViewHolder(child)?.AdapterPosition ?? NoPosition;
        public ViewHolder FindContainingViewHolder(Android.Views.View view)
        {
            for (var v = view; v != null; v = v.Parent as Android.Views.View)
            {
                var h = _holders.FirstOrDefault(x => x.ItemView == v);
                if (h != null) return h;
            }
            return null;
        }
        public ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);
        internal IReadOnlyList<ViewHolder> Holders => _holders;
        internal int FirstLaidOutPosition => _firstPosition;

        internal void RequestItemsLayout()
        {
            if (_layoutPending) return;
            _layoutPending = true;
            Post(() => { _layoutPending = false; LayoutItems(); });
        }

        void ClearItems()
        {
            foreach (var h in _holders.ToList()) Recycle(h);
            _holders.Clear();
        }

        void Recycle(ViewHolder h)
        {
            if (h.ItemView.Parent == this) RemoveView(h.ItemView);
            _adapter?.OnViewDetachedFromWindow(h);
            _adapter?.OnViewRecycled(h);
            h.Position = NoPosition;
            if (!_pool.TryGetValue(h.ItemViewType, out var list)) _pool[h.ItemViewType] = list = new List<ViewHolder>();
            list.Add(h);
        }

        /// <summary>Lays out the items [first, first + MaxLaidOutItems) through the adapter.</summary>
        internal void LayoutItems()
        {
            if (_adapter == null || _layoutManager == null) { ClearItems(); return; }
            var count = _adapter.ItemCount;
            if (_firstPosition >= count) _firstPosition = Math.Max(0, count - MaxLaidOutItems);
            var last = Math.Min(count, _firstPosition + MaxLaidOutItems);
            // As Android's: a holder still bound to its item (only moved by inserts or removals) is kept, not bound again.
            var kept = new Dictionary<int, ViewHolder>();
            foreach (var h in _holders.ToList())
            {
                if (!h.Stale && h.Position >= _firstPosition && h.Position < last && !kept.ContainsKey(h.Position) &&
                    h.ItemViewType == _adapter.GetItemViewType(h.Position))
                {
                    kept[h.Position] = h;
                    if (h.ItemView.Parent == this) RemoveView(h.ItemView);
                }
                else Recycle(h);
            }
            _holders.Clear();
            for (var position = _firstPosition; position < last; position++)
            {
                if (kept.TryGetValue(position, out var keptHolder))
                {
                    _holders.Add(keptHolder);
                    AddView(keptHolder.ItemView, keptHolder.ItemView.LayoutParameters);
                    continue;
                }
                var type = _adapter.GetItemViewType(position);
                ViewHolder holder = null;
                if (_pool.TryGetValue(type, out var pooled) && pooled.Count > 0)
                {
                    holder = pooled[^1];
                    pooled.RemoveAt(pooled.Count - 1);
                }
                holder ??= _adapter.CreateViewHolder(this, type);
                holder.Position = position;
                holder.ItemViewType = type;
                holder.ItemId = _adapter.HasStableIds ? _adapter.GetItemId(position) : NoPosition;
                holder.Owner = this;
                _holders.Add(holder);
                var lp = holder.ItemView.LayoutParameters is not { } p ? _layoutManager.GenerateDefaultLayoutParams()
                    : CheckLayoutParams(p) ? (LayoutParams)p : (LayoutParams)GenerateLayoutParams(p);
                lp.Holder = holder;
                AddView(holder.ItemView, lp);
                _adapter.BindViewHolder(holder, position);
                holder.Stale = false;
                _adapter.OnViewAttachedToWindow(holder);
                var outRect = new Rect();
                // The offsets the decorations write into outRect are not applied to item positions
                // here, and OnDraw and OnDrawOver are never called from the list. Android insets
                // each item by these offsets and draws the decorations.
                foreach (var d in _decorations) d.GetItemOffsets(outRect, holder.ItemView, this, new State { ItemCount = count });
            }
            ViewTreeObserver.RaiseGlobalLayout();
        }

        // As Android's: the layout manager makes and checks its items' layout params.
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => _layoutManager?.GenerateLayoutParams(Context, attrs) ?? new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => _layoutManager?.GenerateLayoutParams(p) ?? (p as LayoutParams ?? new LayoutParams(p));
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams lp && (_layoutManager?.CheckLayoutParams(lp) ?? true);

        sealed class DataObserver : AdapterDataObserver
        {
            readonly RecyclerView _rv;
            public DataObserver(RecyclerView rv) { _rv = rv; }
            public override void OnChanged() => Update(_ => true, 0);
            public override void OnItemRangeChanged(int positionStart, int itemCount) => Update(p => p >= positionStart && p < positionStart + itemCount, 0);
            public override void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => OnItemRangeChanged(positionStart, itemCount);
            public override void OnItemRangeInserted(int positionStart, int itemCount) => Update(_ => false, itemCount, positionStart);
            public override void OnItemRangeRemoved(int positionStart, int itemCount) =>
                Update(p => p >= positionStart && p < positionStart + itemCount, -itemCount, positionStart + itemCount);
            public override void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => Update(_ => true, 0);

            // Holders of changed or removed items are bound again; the ones at or after `from` move by `shift`.
            void Update(Func<int, bool> stale, int shift, int from = int.MaxValue)
            {
                foreach (var h in _rv._holders)
                {
                    if (stale(h.Position)) h.Stale = true;
                    else if (h.Position >= from) h.Position += shift;
                }
                _rv.RequestItemsLayout();
            }
        }

        public class ScrollEventArgs : EventArgs { }

        public abstract class Adapter : Java.Lang.Object
        {
            readonly List<AdapterDataObserver> _observers = new();
            bool _stableIds;

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => NoPosition;
            /// <summary>
            /// In this stub this can be changed at any time; Android throws IllegalStateException
            /// when it is set while observers are registered.
            /// </summary>
            public bool HasStableIds { get => _stableIds; set => _stableIds = value; }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
            {
                var h = OnCreateViewHolder(parent, viewType) ?? throw new Java.Lang.IllegalStateException("onCreateViewHolder returned null");
                h.ItemViewType = viewType;
                return h;
            }

            public void BindViewHolder(ViewHolder holder, int position)
            {
                holder.Position = position;
                // Payloads are dropped: OnBindViewHolder always receives an empty list, even after
                // a change notified with a payload. Android passes the notified payloads so a
                // holder can be rebound in part.
                OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
            }

            public void RegisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Add(observer);
            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Remove(observer);
            void Each(Action<AdapterDataObserver> a) { foreach (var o in _observers.ToArray()) a(o); }
            public void NotifyDataSetChanged() => Each(o => o.OnChanged());
            public void NotifyItemChanged(int position) => Each(o => o.OnItemRangeChanged(position, 1));
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Each(o => o.OnItemRangeChanged(position, 1, payload));
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Each(o => o.OnItemRangeChanged(positionStart, itemCount));
            public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Each(o => o.OnItemRangeChanged(positionStart, itemCount, payload));
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(o => o.OnItemRangeInserted(positionStart, itemCount));
            public void NotifyItemRemoved(int position) => Each(o => o.OnItemRangeRemoved(position, 1));
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(o => o.OnItemRangeRemoved(positionStart, itemCount));
        }

        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged() { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) { }
            public virtual void OnItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => OnItemRangeChanged(positionStart, itemCount);
            public virtual void OnItemRangeInserted(int positionStart, int itemCount) { }
            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) { }
            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int Position = NoPosition;
            internal bool Stale;
            internal RecyclerView Owner;

            protected ViewHolder(Android.Views.View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public Android.Views.View ItemView { get; set; }
            public int AdapterPosition => Position;
            public int BindingAdapterPosition => Position;
            public int AbsoluteAdapterPosition => Position;
            public long ItemId { get; internal set; } = NoPosition;
            public int ItemViewType { get; internal set; }
            public override string ToString() => $"ViewHolder{{position={Position} type={ItemViewType}}}";
        }

        public new class LayoutParams : MarginLayoutParams
        {
            internal ViewHolder Holder;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int ViewAdapterPosition => Holder?.AdapterPosition ?? NoPosition;
            public int AbsoluteAdapterPosition => ViewAdapterPosition;
            public int BindingAdapterPosition => ViewAdapterPosition;
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView;
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract LayoutParams GenerateDefaultLayoutParams();
            internal virtual LayoutParams GenerateLayoutParams(Context c, IAttributeSet attrs) => new(c, attrs);
            internal virtual LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams lp) => new(lp);
            public virtual bool CheckLayoutParams(LayoutParams lp) => lp != null;
            public virtual bool CanScrollVertically() => false;
            public virtual bool CanScrollHorizontally() => false;
            public virtual bool SupportsPredictiveItemAnimations() => false;
            public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollTo_(position);
            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) => recyclerView?.ScrollTo_(position);
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public Android.Views.View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public int Width => RecyclerView?.Width ?? 0;
            public int Height => RecyclerView?.Height ?? 0;
            public int PaddingLeft => RecyclerView?.PaddingLeft ?? 0;
            public int PaddingRight => RecyclerView?.PaddingRight ?? 0;
            public int PaddingTop => RecyclerView?.PaddingTop ?? 0;
            public int PaddingBottom => RecyclerView?.PaddingBottom ?? 0;
            public int GetPosition(Android.Views.View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;
            public virtual Android.Views.View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;
            public void RequestLayout() => RecyclerView?.RequestItemsLayout();
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener() { }
            protected OnScrollListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }
    }

    public abstract class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class DefaultItemAnimator : SimpleItemAnimator { }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1, InvalidOffset = int.MinValue;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        /// <summary>
        /// The attribute set is ignored here, so orientation stays vertical and reverse layout
        /// stays off. Android reads these values from the attributes.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Horizontal ? new RecyclerView.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) : new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        public override bool CanScrollVertically() => Orientation == Vertical;
        public override bool CanScrollHorizontally() => Orientation == Horizontal;
        /// <summary>
        /// These report the first and last laid-out items, up to MaxLaidOutItems of them, whether
        /// or not they fit on screen. Android reports only items that are at least partly visible.
        /// </summary>
        public int FindFirstVisibleItemPosition() => RecyclerView?.Holders.Count > 0 ? RecyclerView.FirstLaidOutPosition : RecyclerView.NoPosition;
        public int FindLastVisibleItemPosition() => RecyclerView?.Holders.Count > 0 ? RecyclerView.Holders[^1].AdapterPosition : RecyclerView.NoPosition;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int SpanCount { get; set; }
        public override bool CheckLayoutParams(RecyclerView.LayoutParams lp) => lp is LayoutParams;
        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        internal override RecyclerView.LayoutParams GenerateLayoutParams(Context c, IAttributeSet attrs) => new LayoutParams(c, attrs);
        internal override RecyclerView.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams lp) => new LayoutParams(lp);

        public class LayoutParams : RecyclerView.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            /// <summary>
            /// Every item counts as one span wide, so with 3 spans position 7 gives 7 % 3 = 1.
            /// Android computes the index through its span size lookup, so items wider than one
            /// span change the result.
            /// </summary>
            public int SpanIndex => Holder?.Owner?.GetLayoutManager() is GridLayoutManager g && g.SpanCount > 0 ? Holder.AdapterPosition % g.SpanCount : 0;
        }
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        /// <summary>
        /// The orientation is ignored, so CanScrollVertically and CanScrollHorizontally stay false.
        /// In Android's manager they follow the orientation given.
        /// </summary>
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; }
        public int SpanCount { get; }
        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams() => new(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
    }

    public abstract class OrientationHelper : Java.Lang.Object
    {
        public const int Horizontal = 0, Vertical = 1;
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0, Vertical = 1;
        /// <summary>
        /// This decoration draws nothing and adds no offsets in this stub. Android's divider draws
        /// its drawable between items and reserves room for it.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }
        public int Orientation { get; set; }
        public Android.Graphics.Drawables.Drawable Drawable { get; set; }
    }

    /// <summary>Swipe and drag on list items: the device's "swipe" command asks the callback as a finger would.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1, Down = 2, Left = 4, Right = 8, Start = 16, End = 32;
        public const int ActionStateIdle = 0, ActionStateSwipe = 1, ActionStateDrag = 2;
        readonly Callback _callback;
        RecyclerView _recyclerView;

        public ItemTouchHelper(Callback callback) { _callback = callback; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (_recyclerView != null) _recyclerView.TouchHelper = null;
            _recyclerView = recyclerView;
            // In this stub the helper is only recorded on the list. Android also adds it as an
            // item decoration and a touch listener, so finger gestures never reach it here, only
            // the device's swipe command.
            if (recyclerView != null) recyclerView.TouchHelper = this;
        }

        internal bool Swipe(RecyclerView.ViewHolder holder, int direction)
        {
            if (!_callback.IsItemViewSwipeEnabled) return false;
            var flags = _callback.GetMovementFlags(_recyclerView, holder);
            var swipeFlags = (flags >> 8) & 0xFF;
            var allowed = (swipeFlags & direction) != 0 || (direction == Left && (swipeFlags & Start) != 0) || (direction == Right && (swipeFlags & End) != 0);
            if (!allowed) return false;
            _callback.OnSelectedChanged(holder, ActionStateSwipe);
            _callback.OnChildDraw(new Canvas(), _recyclerView, holder, direction == Left ? -holder.ItemView.Width : holder.ItemView.Width, 0, ActionStateSwipe, false);
            _callback.OnSwiped(holder, direction);
            _callback.ClearView(_recyclerView, holder);
            return true;
        }

        public abstract class Callback : Java.Lang.Object
        {
            protected Callback() { }
            protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual bool IsItemViewSwipeEnabled => true;
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);

            sealed class UIUtil : Java.Lang.Object, IItemTouchUIUtil
            {
                public void ClearView(Android.Views.View view) { view.TranslationX = 0; view.TranslationY = 0; }
                public void OnDraw(Canvas c, RecyclerView recyclerView, Android.Views.View view, float dX, float dY, int actionState, bool isCurrentlyActive) { }
                public void OnSelected(Android.Views.View view) { }
            }
        }

        public abstract class SimpleCallback : Callback
        {
            int _drag, _swipe;
            protected SimpleCallback(int dragDirs, int swipeDirs) { _drag = dragDirs; _swipe = swipeDirs; }
            protected SimpleCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => _swipe;
            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => _drag;
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) =>
                MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
        }
    }

    public interface IItemTouchUIUtil : IJavaObject
    {
        void ClearView(Android.Views.View view);
        void OnDraw(Canvas c, RecyclerView recyclerView, Android.Views.View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnSelected(Android.Views.View view);
    }

    public abstract class SnapHelper : RecyclerView.OnFlingListener
    {
        protected SnapHelper() { }
        protected SnapHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected RecyclerView RecyclerView;
        public virtual void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (RecyclerView != null) RecyclerView.SnapHelperValue = null;
            RecyclerView = recyclerView;
            // Android's helper also registers itself as the list's fling listener and scroll
            // listener, and throws IllegalStateException if another fling listener is already set.
            if (recyclerView != null) recyclerView.SnapHelperValue = this;
        }
        public abstract int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, Android.Views.View targetView);
        public abstract Android.Views.View FindSnapView(RecyclerView.LayoutManager layoutManager);
        public abstract int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY);
        public override bool OnFling(int velocityX, int velocityY)
        {
            var lm = RecyclerView?.GetLayoutManager();
            if (lm == null) return false;
            var target = FindTargetSnapPosition(lm, velocityX, velocityY);
            if (target == RecyclerView.NoPosition) return false;
            RecyclerView.SmoothScrollToPosition(target);
            return true;
        }
    }

    public class LinearSnapHelper : SnapHelper
    {
        public LinearSnapHelper() { }
        protected LinearSnapHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// This always returns zero distances, and FindSnapView takes the first child. Android's
        /// linear helper measures each view's distance from the list's center and snaps the closest
        /// one there.
        /// </summary>
        public override int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, Android.Views.View targetView) => new int[2];
        public override Android.Views.View FindSnapView(RecyclerView.LayoutManager layoutManager) => layoutManager.GetChildAt(0);
        public override int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY) =>
            layoutManager is LinearLayoutManager l ? Math.Clamp(l.FindFirstVisibleItemPosition() + Math.Sign(velocityX + velocityY), 0, Math.Max(0, l.ItemCount - 1)) : RecyclerView.NoPosition;
    }

    public class PagerSnapHelper : LinearSnapHelper
    {
        public PagerSnapHelper() { }
        protected PagerSnapHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public abstract class OnFlingListener : Java.Lang.Object
        {
            protected OnFlingListener() { }
            protected OnFlingListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public abstract bool OnFling(int velocityX, int velocityY);
        }
    }
}
