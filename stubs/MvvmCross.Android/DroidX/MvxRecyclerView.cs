// Stand-in for MvvmCross DroidX (MvvmCross.DroidX.RecyclerView, .RecyclerView.ItemTemplates, MvvmCross.DroidX):
// MvxRecyclerView over ItemsSource, its adapter (item templates or a template selector; each view holder is bound with
// its item as data context; item clicks and long clicks run the ItemClick/ItemLongClick commands with the item), the view
// holder, the guarded layout managers, and MvxSwipeRefreshLayout (a pull runs RefreshCommand).
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.DroidX.RecyclerView.ItemTemplates
{
    /// <summary>Chooses the item layout of each item.</summary>
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }

        int GetItemViewType(object forItemObject);

        int GetItemLayoutId(int fromViewType);
    }

    /// <summary>One layout for every item.</summary>
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector(int itemTemplateId = 0)
        {
            ItemTemplateId = itemTemplateId;
        }

        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object forItemObject) => 0;

        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}

namespace MvvmCross.DroidX.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable? ItemsSource { get; set; }

        IMvxTemplateSelector? ItemTemplateSelector { get; set; }

        ICommand? ItemClick { get; set; }

        ICommand? ItemLongClick { get; set; }

        int ItemCount { get; }

        object? GetItem(int position);
    }

    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object? DataContext { get; set; }

        ICommand? Click { get; set; }

        ICommand? LongClick { get; set; }

        int Id { get; set; }

        void OnAttachedToWindow();

        void OnDetachedFromWindow();

        void OnViewRecycled();
    }

    /// <summary>A recycler view over <see cref="ItemsSource"/>, shown through its MvvmCross adapter.</summary>
    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet? attrs)
            : this(context, attrs, 0, new MvxRecyclerAdapter(MvxAndroidBindingContextHelpers.Current()))
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet? attrs, int defStyle)
            : this(context, attrs, defStyle, new MvxRecyclerAdapter(MvxAndroidBindingContextHelpers.Current()))
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet? attrs, int defStyle, IMvxRecyclerAdapter adapter)
            : base(context, attrs, defStyle)
        {
            SetLayoutManager(new MvxGuardedLinearLayoutManager(context));
            var itemTemplateId = MvxAttributeHelpers.ReadItemTemplateId(attrs);
            if (itemTemplateId != 0 && adapter.ItemTemplateSelector == null)
                adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(itemTemplateId);
            Adapter = adapter;
        }

        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>The MvvmCross adapter; a new one takes over the items, template and commands the old one had unless
        /// it has its own.</summary>
        public new IMvxRecyclerAdapter? Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (ReferenceEquals(existing, value))
                    return;
                if (existing != null && value != null)
                {
                    value.ItemsSource ??= existing.ItemsSource;
                    value.ItemTemplateSelector ??= existing.ItemTemplateSelector;
                    value.ItemClick ??= existing.ItemClick;
                    value.ItemLongClick ??= existing.ItemLongClick;
                    existing.ItemsSource = null;
                }
                SetAdapter(value as AndroidX.RecyclerView.Widget.RecyclerView.Adapter);
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable? ItemsSource
        {
            get => Adapter?.ItemsSource;
            set
            {
                if (Adapter != null)
                    Adapter.ItemsSource = value;
            }
        }

        public int ItemTemplateId
        {
            get => ItemTemplateSelector?.ItemTemplateId ?? 0;
            set
            {
                if (Adapter == null)
                    return;
                if (Adapter.ItemTemplateSelector is MvxDefaultTemplateSelector selector)
                    selector.ItemTemplateId = value;
                else
                    Adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector(value);
            }
        }

        public IMvxTemplateSelector? ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set
            {
                if (Adapter != null)
                    Adapter.ItemTemplateSelector = value;
            }
        }

        public ICommand? ItemClick
        {
            get => Adapter?.ItemClick;
            set
            {
                if (Adapter != null)
                    Adapter.ItemClick = value;
            }
        }

        public ICommand? ItemLongClick
        {
            get => Adapter?.ItemLongClick;
            set
            {
                if (Adapter != null)
                    Adapter.ItemLongClick = value;
            }
        }
    }

    /// <summary>The adapter of <see cref="MvxRecyclerView"/>: one view holder per item, bound with the item as its data
    /// context; follows the changes of an observable ItemsSource.</summary>
    public class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable? itemsSource;
        private IMvxTemplateSelector? itemTemplateSelector;
        private ICommand? itemClick;
        private ICommand? itemLongClick;

        public MvxRecyclerAdapter()
            : this(null)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext? bindingContext)
        {
            BindingContext = bindingContext ?? MvxAndroidBindingContextHelpers.Current();
        }

        public MvxRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxAndroidBindingContext? BindingContext { get; }

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable? ItemsSource
        {
            get => itemsSource;
            set
            {
                if (MvxItemsSourceSubscription.Replace(ref itemsSource, value, OnItemsSourceCollectionChanged))
                    NotifyDataSetChanged();
            }
        }

        public virtual IMvxTemplateSelector? ItemTemplateSelector
        {
            get => itemTemplateSelector;
            set
            {
                if (ReferenceEquals(itemTemplateSelector, value))
                    return;
                itemTemplateSelector = value;
                if (itemsSource != null)
                    NotifyDataSetChanged();
            }
        }

        public ICommand? ItemClick
        {
            get => itemClick;
            set
            {
                itemClick = value;
                foreach (var holder in boundHolders)
                    holder.Click = value;
            }
        }

        public ICommand? ItemLongClick
        {
            get => itemLongClick;
            set
            {
                itemLongClick = value;
                foreach (var holder in boundHolders)
                    holder.LongClick = value;
            }
        }

        private readonly List<IMvxRecyclerViewHolder> boundHolders = new();

        public override int ItemCount
        {
            get
            {
                switch (itemsSource)
                {
                    case null:
                        return 0;
                    case ICollection collection:
                        return collection.Count;
                    default:
                        var count = 0;
                        foreach (var _ in itemsSource)
                            count++;
                        return count;
                }
            }
        }

        public virtual object? GetItem(int position)
        {
            if (itemsSource is IList list)
                return position >= 0 && position < list.Count ? list[position] : null;
            return itemsSource?.Cast<object>().ElementAtOrDefault(position);
        }

        public override long GetItemId(int position) => position;

        public override int GetItemViewType(int position)
            => ItemTemplateSelector?.GetItemViewType(GetItem(position)!) ?? 0;

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder ?? (IMvxLayoutInflaterHolder?)BindingContext);
            var layoutId = ItemTemplateSelector?.GetItemLayoutId(viewType) ?? 0;
            var view = InflateViewForHolder(parent, layoutId, itemBindingContext);
            return new MvxRecyclerViewHolder(view, itemBindingContext)
            {
                Click = ItemClick,
                LongClick = ItemLongClick
            };
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(viewType, parent, false);

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            if (holder is not IMvxRecyclerViewHolder viewHolder)
                return;
            viewHolder.Id = position;
            viewHolder.DataContext = GetItem(position);
            viewHolder.Click ??= ItemClick;
            viewHolder.LongClick ??= ItemLongClick;
            if (!boundHolders.Contains(viewHolder))
                boundHolders.Add(viewHolder);
        }

        public override void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
            base.OnViewAttachedToWindow(holder);
            (holder as IMvxRecyclerViewHolder)?.OnAttachedToWindow();
        }

        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            (holder as IMvxRecyclerViewHolder)?.OnDetachedFromWindow();
            base.OnViewDetachedFromWindow(holder);
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            if (holder is IMvxRecyclerViewHolder viewHolder)
            {
                viewHolder.OnViewRecycled();
                boundHolders.Remove(viewHolder);
            }
            base.OnViewRecycled(holder);
        }

        protected virtual void OnItemsSourceCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // In this stub, only Add and Remove events with a known start index get range
            // notifications. Move, Replace and Reset all redraw the whole list. MvvmCross's
            // adapter notifies moved and changed ranges for Move and Replace as well.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add when e.NewStartingIndex >= 0 && e.NewItems != null:
                    NotifyItemRangeInserted(e.NewStartingIndex, e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0 && e.OldItems != null:
                    NotifyItemRangeRemoved(e.OldStartingIndex, e.OldItems.Count);
                    break;
                default:
                    NotifyDataSetChanged();
                    break;
            }
        }
    }

    /// <summary>View holder of an item: its bindings use the item as data context; a click (long click) on the item view
    /// runs the Click (LongClick) command with the item.</summary>
    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxRecyclerViewHolder
    {
        private ICommand? click;
        private ICommand? longClick;
        private bool clickSubscribed;
        private bool longClickSubscribed;

        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext? context)
            : base(itemView)
        {
            BindingContext = context ?? new MvxAndroidBindingContext(itemView.Context, null);
        }

        public MvxRecyclerViewHolder(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = null!;

        public object? DataContext
        {
            get => BindingContext?.DataContext;
            set
            {
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }

        public int Id { get; set; }

        public ICommand? Click
        {
            get => click;
            set
            {
                click = value;
                if (click != null && !clickSubscribed && ItemView != null)
                {
                    ItemView.Click += OnItemViewClick;
                    clickSubscribed = true;
                }
            }
        }

        public ICommand? LongClick
        {
            get => longClick;
            set
            {
                longClick = value;
                if (longClick != null && !longClickSubscribed && ItemView != null)
                {
                    ItemView.LongClick += OnItemViewLongClick;
                    longClickSubscribed = true;
                }
            }
        }

        public virtual void OnAttachedToWindow()
        {
        }

        public virtual void OnDetachedFromWindow()
        {
        }

        /// <summary>
        /// Empty in this stub, so a recycled holder keeps its old item as data context until
        /// OnBindViewHolder sets a new one. MvvmCross's view holder clears its data context when it
        /// is recycled.
        /// </summary>
        public virtual void OnViewRecycled()
        {
        }

        private void OnItemViewClick(object? sender, EventArgs e) => Execute(click);

        private void OnItemViewLongClick(object? sender, View.LongClickEventArgs e)
        {
            e.Handled = longClick != null;
            Execute(longClick);
        }

        private void Execute(ICommand? command)
        {
            var item = DataContext;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ItemView != null)
                {
                    if (clickSubscribed)
                        ItemView.Click -= OnItemViewClick;
                    if (longClickSubscribed)
                        ItemView.LongClick -= OnItemViewLongClick;
                }
                clickSubscribed = longClickSubscribed = false;
                BindingContext?.ClearAllBindings();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>Linear layout manager for bound lists.</summary>
    public class MvxGuardedLinearLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// Adds no override here. MvvmCross's guarded layout manager catches the
        /// IndexOutOfBoundsException that RecyclerView can throw during child layout when the
        /// adapter's data and the laid-out items disagree, whereas this one lets the exception
        /// propagate.
        /// </summary>
        public MvxGuardedLinearLayoutManager(Context context)
            : base(context)
        {
        }

        protected MvxGuardedLinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    /// <summary>Grid layout manager for bound lists.</summary>
    public class MvxGuardedGridLayoutManager : GridLayoutManager
    {
        /// <summary>
        /// Like the linear one above, this adds no override, so it does not catch the
        /// IndexOutOfBoundsException during layout that MvvmCross's guarded grid layout manager
        /// catches.
        /// </summary>
        public MvxGuardedGridLayoutManager(Context context, int spanCount)
            : base(context, spanCount)
        {
        }

        protected MvxGuardedGridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace MvvmCross.DroidX
{
    using AndroidX.SwipeRefreshLayout.Widget;

    /// <summary>Swipe-to-refresh layout whose refresh runs <see cref="RefreshCommand"/>.</summary>
    public class MvxSwipeRefreshLayout : SwipeRefreshLayout
    {
        public MvxSwipeRefreshLayout(Context context)
            : this(context, null)
        {
        }

        public MvxSwipeRefreshLayout(Context context, IAttributeSet? attrs)
            : base(context, attrs)
        {
            Refresh += OnRefresh;
        }

        protected MvxSwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ICommand? RefreshCommand { get; set; }

        private void OnRefresh(object? sender, EventArgs e)
        {
            if (RefreshCommand?.CanExecute(null) == true)
                RefreshCommand.Execute(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Refresh -= OnRefresh;
            base.Dispose(disposing);
        }
    }
}
