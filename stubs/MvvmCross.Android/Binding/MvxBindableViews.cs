// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Binding.Views): the bindable Android views -
// list item views (a template inflated with the item as data context), the frame control, the adapter behind spinners,
// MvxSpinner (items, selected item two-way), MvxRadioGroup (one radio button per item) and MvxExpandableListView with its
// adapter (groups are enumerables of children; child clicks run ItemClick).
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>Reads the MvvmCross attributes of a view's XML (app namespace: MvxItemTemplate, MvxDropDownItemTemplate,
    /// MvxTemplate, MvxGroupItemTemplate).</summary>
    public static class MvxAttributeHelpers
    {
        public const string AppNamespace = "http://schemas.android.com/apk/res-auto";

        public static int ReadTemplateId(IAttributeSet? attrs, string name)
            => attrs?.GetAttributeResourceValue(AppNamespace, name, 0) ?? 0;

        public static int ReadItemTemplateId(IAttributeSet? attrs) => ReadTemplateId(attrs, "MvxItemTemplate");

        public static int ReadDropDownItemTemplateId(IAttributeSet? attrs) => ReadTemplateId(attrs, "MvxDropDownItemTemplate");
    }

    public interface IMvxListItemView
    {
        int TemplateId { get; }

        View? Content { get; }

        object? DataContext { get; set; }
    }

    /// <summary>A list item: its template inflated into a frame, bound with the item as data context.</summary>
    public class MvxListItemView : FrameLayout, IMvxListItemView, IMvxBindingContextOwner
    {
        public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object? dataContext, ViewGroup? parent, int templateId)
            : base(context)
        {
            TemplateId = templateId;
            var bindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
            BindingContext = bindingContext;
            if (templateId != 0)
                Content = bindingContext.BindingInflate(templateId, this, false);
            if (Content != null)
                AddView(Content);
        }

        protected MvxListItemView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = null!;

        public int TemplateId { get; }

        public View? Content { get; protected set; }

        public object? DataContext
        {
            get => BindingContext?.DataContext;
            set
            {
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    /// <summary>A frame that inflates its template once it gets a data context, then calls <see cref="OnContentSet"/>.</summary>
    public class MvxFrameControl : FrameLayout, IMvxBindingContextOwner
    {
        private readonly int templateId;

        public MvxFrameControl(Context context, IAttributeSet? attrs)
            : this(MvxAttributeHelpers.ReadTemplateId(attrs, "MvxTemplate"), context, attrs)
        {
        }

        public MvxFrameControl(int templateId, Context context, IAttributeSet? attrs)
            : base(context, attrs)
        {
            this.templateId = templateId;
            BindingContext = MvxAndroidBindingContextHelpers.ForContext(context);
        }

        protected MvxFrameControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = null!;

        public View? Content { get; private set; }

        [MvxSetToNullAfterBinding]
        public object? DataContext
        {
            get => BindingContext.DataContext;
            set
            {
                BindingContext.DataContext = value;
                if (Content == null && value != null && templateId != 0 && BindingContext is IMvxAndroidBindingContext androidContext)
                {
                    Content = androidContext.BindingInflate(templateId, this, false);
                    AddView(Content);
                    OnContentSet();
                }
            }
        }

        protected virtual void OnContentSet()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext?.ClearAllBindings();
            base.Dispose(disposing);
        }
    }

    /// <summary>Keeps a list's CollectionChanged handler on the items source it shows.</summary>
    internal static class MvxItemsSourceSubscription
    {
        /// <summary>Puts <paramref name="value"/> in place of <paramref name="itemsSource"/>, moving the handler over; false
        /// when it is the source already there.</summary>
        public static bool Replace(ref IEnumerable? itemsSource, IEnumerable? value, NotifyCollectionChangedEventHandler handler)
        {
            if (ReferenceEquals(itemsSource, value))
                return false;
            Move(itemsSource, value, handler);
            itemsSource = value;
            return true;
        }

        public static void Move(IEnumerable? from, IEnumerable? to, NotifyCollectionChangedEventHandler handler)
        {
            if (from is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= handler;
            if (to is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += handler;
        }
    }

    /// <summary>Adapter of the bindable lists: item views are templates bound to the items (or, without a template, text
    /// views showing the items).</summary>
    public class MvxAdapter : BaseAdapter
    {
        private IEnumerable? itemsSource;

        public MvxAdapter(Context context, IMvxAndroidBindingContext? bindingContext)
        {
            Context = context;
            BindingContext = bindingContext ?? MvxAndroidBindingContextHelpers.ForContext(context);
        }

        protected MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context { get; } = null!;

        public IMvxAndroidBindingContext BindingContext { get; } = null!;

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }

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

        public override int Count => itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object? GetRawItem(int position) => itemsSource?.Cast<object>().ElementAtOrDefault(position);

        public virtual int GetPosition(object? item)
        {
            var index = 0;
            foreach (var candidate in itemsSource ?? Array.Empty<object>())
            {
                if (Equals(candidate, item))
                    return index;
                index++;
            }
            return -1;
        }

        public override Java.Lang.Object? GetItem(int position) => GetRawItem(position) is { } item ? new MvxJavaContainer(item) : null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View? convertView, ViewGroup? parent) => GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);

        public override View GetDropDownView(int position, View? convertView, ViewGroup? parent)
            => GetBindableView(convertView, GetRawItem(position), parent, DropDownItemTemplateId != 0 ? DropDownItemTemplateId : ItemTemplateId);

        protected virtual void OnItemsSourceCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();

        protected virtual View GetBindableView(View? convertView, object? dataContext, ViewGroup? parent, int templateId)
        {
            if (templateId == 0)
            {
                var textView = convertView as TextView ?? new TextView(Context);
                textView.Text = dataContext?.ToString() ?? string.Empty;
                return textView;
            }

            if (convertView is IMvxListItemView listItem && listItem.TemplateId == templateId)
            {
                listItem.DataContext = dataContext;
                return convertView;
            }

            return (View)CreateBindableView(dataContext, parent, templateId);
        }

        protected virtual IMvxListItemView CreateBindableView(object? dataContext, ViewGroup? parent, int templateId)
            => new MvxListItemView(Context, BindingContext.LayoutInflaterHolder ?? BindingContext, dataContext, parent, templateId);
    }

    /// <summary>Carries a .NET item where Android expects a Java object.</summary>
    public class MvxJavaContainer : Java.Lang.Object
    {
        public MvxJavaContainer(object obj)
        {
            Object = obj;
        }

        public object Object { get; }

        public override string ToString() => Object?.ToString() ?? string.Empty;
    }

    /// <summary>A spinner over <see cref="ItemsSource"/>; <see cref="SelectedItem"/> follows the selection both ways.</summary>
    public class MvxSpinner : Spinner
    {
        private object? selectedItem;

        public MvxSpinner(Context context, IAttributeSet? attrs)
            : this(context, attrs, new MvxAdapter(context, MvxAndroidBindingContextHelpers.Current())
            {
                ItemTemplateId = MvxAttributeHelpers.ReadItemTemplateId(attrs),
                DropDownItemTemplateId = MvxAttributeHelpers.ReadDropDownItemTemplateId(attrs)
            })
        {
        }

        public MvxSpinner(Context context, IAttributeSet? attrs, MvxAdapter adapter)
            : base(context, attrs)
        {
            Adapter = adapter;
            ItemSelected += OnItemSelected;
        }

        protected MvxSpinner(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler? SelectedItemChanged;

        public MvxAdapter? ItemsAdapter => Adapter as MvxAdapter;

        [MvxSetToNullAfterBinding]
        public IEnumerable? ItemsSource
        {
            get => ItemsAdapter?.ItemsSource;
            set
            {
                if (ItemsAdapter == null)
                    return;
                ItemsAdapter.ItemsSource = value;
                ShowSelectedItem();
            }
        }

        /// <summary>
        /// The drop-down template can only be set here through the layout attribute read in the
        /// constructor, because this stub's spinner has no DropDownItemTemplateId property;
        /// MvvmCross's MvxSpinner exposes one.
        /// </summary>
        public int ItemTemplateId
        {
            get => ItemsAdapter?.ItemTemplateId ?? 0;
            set
            {
                if (ItemsAdapter != null)
                    ItemsAdapter.ItemTemplateId = value;
            }
        }

        public ICommand? HandleItemSelected { get; set; }

        public object? SelectedItem
        {
            get => selectedItem;
            set
            {
                if (Equals(selectedItem, value))
                    return;
                selectedItem = value;
                ShowSelectedItem();
            }
        }

        private void ShowSelectedItem()
        {
            var position = ItemsAdapter?.GetPosition(selectedItem) ?? -1;
            if (position >= 0 && position != SelectedItemPosition)
                SetSelection(position);
        }

        private void OnItemSelected(object? sender, AdapterView.ItemSelectedEventArgs e)
        {
            var item = ItemsAdapter?.GetRawItem(e.Position);
            if (Equals(item, selectedItem))
                return;
            selectedItem = item;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            if (HandleItemSelected?.CanExecute(item) == true)
                HandleItemSelected.Execute(item);
        }
    }

    /// <summary>A radio group with one radio button per item of <see cref="ItemsSource"/> (the item template, when the
    /// layout names one, else the item's text); checking one makes it the <see cref="SelectedItem"/>.</summary>
    public class MvxRadioGroup : RadioGroup
    {
        private readonly MvxAdapter adapter;
        private static int nextId = 0x00F00000;
        private readonly Dictionary<int, object?> itemsById = new();
        private object? selectedItem;

        public MvxRadioGroup(Context context, IAttributeSet? attrs)
            : base(context, attrs)
        {
            adapter = new MvxAdapter(context, MvxAndroidBindingContextHelpers.Current()) { ItemTemplateId = MvxAttributeHelpers.ReadItemTemplateId(attrs) };
            CheckedChange += OnCheckedChange;
        }

        protected MvxRadioGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            adapter = null!;
        }

        public event EventHandler? SelectedItemChanged;

        [MvxSetToNullAfterBinding]
        public IEnumerable? ItemsSource
        {
            get => adapter.ItemsSource;
            set
            {
                var previous = adapter.ItemsSource;
                adapter.ItemsSource = value;
                MvxItemsSourceSubscription.Move(previous, value, OnItemsChanged);
                Rebuild();
            }
        }

        public int ItemTemplateId
        {
            get => adapter.ItemTemplateId;
            set => adapter.ItemTemplateId = value;
        }

        public object? SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                var id = itemsById.FirstOrDefault(pair => Equals(pair.Value, value)).Key;
                if (id != 0 && CheckedRadioButtonId != id)
                    Check(id);
            }
        }

        private void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        private void Rebuild()
        {
            RemoveAllViews();
            itemsById.Clear();
            for (var position = 0; position < adapter.Count; position++)
            {
                var item = adapter.GetRawItem(position);
                var child = adapter.ItemTemplateId != 0 ? adapter.GetView(position, null, this) : new RadioButton(Context) { Text = item?.ToString() ?? string.Empty };
                var radioButton = child as RadioButton ?? FindRadioButton(child);
                var id = Interlocked.Increment(ref nextId);
                if (radioButton != null)
                {
                    radioButton.Id = id;
                    if (Equals(item, selectedItem) || adapter.ItemTemplateId == 0)
                        radioButton.Checked = Equals(item, selectedItem);
                    if (radioButton != child)
                        radioButton.CheckedChange += OnItemRadioButtonCheckedChange;
                }
                itemsById[id] = item;
                AddView(child);
            }
        }

        /// <summary>A radio button inside an item template is no direct child of the group: checking it unchecks the
        /// others here, as the group does for its own children.</summary>
        private void OnItemRadioButtonCheckedChange(object? sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (!e.IsChecked || sender is not RadioButton checkedButton)
                return;
            for (var i = 0; i < ChildCount; i++)
            {
                if (FindRadioButton(GetChildAt(i)!) is { } other && other != checkedButton && other.Checked)
                    other.Checked = false;
            }
            OnCheckedChange(this, new RadioGroup.CheckedChangeEventArgs(checkedButton.Id));
        }

        private static RadioButton? FindRadioButton(View view)
        {
            if (view is RadioButton radioButton)
                return radioButton;
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    if (FindRadioButton(group.GetChildAt(i)!) is { } found)
                        return found;
                }
            }
            return null;
        }

        private void OnCheckedChange(object? sender, RadioGroup.CheckedChangeEventArgs e)
        {
            if (!itemsById.TryGetValue(e.CheckedId, out var item) || Equals(item, selectedItem))
                return;
            selectedItem = item;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Adapter of <see cref="MvxExpandableListView"/>: each item of <see cref="ItemsSource"/> is a group whose
    /// children are the group's own items.</summary>
    public class MvxExpandableListAdapter : BaseExpandableListAdapter
    {
        private IEnumerable? itemsSource;

        public MvxExpandableListAdapter(Context context)
            : this(context, MvxAndroidBindingContextHelpers.Current())
        {
        }

        public MvxExpandableListAdapter(Context context, IMvxAndroidBindingContext? bindingContext)
        {
            Context = context;
            BindingContext = bindingContext ?? MvxAndroidBindingContextHelpers.ForContext(context);
        }

        protected MvxExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context { get; } = null!;

        public IMvxAndroidBindingContext BindingContext { get; } = null!;

        public int GroupTemplateId { get; set; }

        public int ItemTemplateId { get; set; }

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

        public override int GroupCount => itemsSource?.Cast<object>().Count() ?? 0;

        public override bool HasStableIds => false;

        public virtual object? GetRawGroup(int groupPosition) => itemsSource?.Cast<object>().ElementAtOrDefault(groupPosition);

        public virtual object? GetRawItem(int groupPosition, int childPosition)
            => (GetRawGroup(groupPosition) as IEnumerable)?.Cast<object>().ElementAtOrDefault(childPosition);

        public override int GetChildrenCount(int groupPosition) => (GetRawGroup(groupPosition) as IEnumerable)?.Cast<object>().Count() ?? 0;

        public override Java.Lang.Object? GetGroup(int groupPosition) => GetRawGroup(groupPosition) is { } group ? new MvxJavaContainer(group) : null;

        public override Java.Lang.Object? GetChild(int groupPosition, int childPosition)
            => GetRawItem(groupPosition, childPosition) is { } item ? new MvxJavaContainer(item) : null;

        public override long GetGroupId(int groupPosition) => groupPosition;

        public override long GetChildId(int groupPosition, int childPosition) => childPosition;

        public override bool IsChildSelectable(int groupPosition, int childPosition) => true;

        public override View GetGroupView(int groupPosition, bool isExpanded, View? convertView, ViewGroup? parent)
            => GetBindableView(convertView, GetRawGroup(groupPosition), parent, GroupTemplateId);

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View? convertView, ViewGroup? parent)
            => GetBindableView(convertView, GetRawItem(groupPosition, childPosition), parent, ItemTemplateId);

        protected virtual void OnItemsSourceCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();

        protected virtual View GetBindableView(View? convertView, object? dataContext, ViewGroup? parent, int templateId)
        {
            if (templateId == 0)
            {
                var textView = convertView as TextView ?? new TextView(Context);
                textView.Text = dataContext?.ToString() ?? string.Empty;
                return textView;
            }

            if (convertView is IMvxListItemView listItem && listItem.TemplateId == templateId)
            {
                listItem.DataContext = dataContext;
                return convertView;
            }

            return (View)CreateBindableView(dataContext, parent, templateId);
        }

        protected virtual IMvxListItemView CreateBindableView(object? dataContext, ViewGroup? parent, int templateId)
            => new MvxListItemView(Context, BindingContext.LayoutInflaterHolder ?? BindingContext, dataContext, parent, templateId);
    }

    /// <summary>An expandable list over groups of items; a child click runs <see cref="ItemClick"/> with the child item.</summary>
    public class MvxExpandableListView : ExpandableListView
    {
        public MvxExpandableListView(Context context, IAttributeSet? attrs)
            : base(context, attrs)
        {
            ChildClick += OnChildClick;
            var templateId = MvxAttributeHelpers.ReadItemTemplateId(attrs);
            var groupTemplateId = MvxAttributeHelpers.ReadTemplateId(attrs, "MvxGroupItemTemplate");
            if (templateId != 0 || groupTemplateId != 0)
                SetAdapter(new MvxExpandableListAdapter(context) { ItemTemplateId = templateId, GroupTemplateId = groupTemplateId });
        }

        protected MvxExpandableListView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MvxExpandableListAdapter? ThisAdapter => ExpandableListAdapter as MvxExpandableListAdapter;

        [MvxSetToNullAfterBinding]
        public IEnumerable? ItemsSource
        {
            get => ThisAdapter?.ItemsSource;
            set
            {
                if (ThisAdapter == null)
                    SetAdapter(new MvxExpandableListAdapter(Context!));
                ThisAdapter!.ItemsSource = value;
            }
        }

        public ICommand? ItemClick { get; set; }

        public ICommand? GroupClick { get; set; }

        private void OnChildClick(object? sender, ChildClickEventArgs e)
        {
            var item = ThisAdapter?.GetRawItem(e.GroupPosition, e.ChildPosition);
            if (ItemClick?.CanExecute(item) == true)
                ItemClick.Execute(item);
            e.Handled = ItemClick != null;
        }
    }
}
