// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Binding.BindingContext, .Binding.Views,
// .Binding.Binders): the Android binding context (a binding context with a layout inflater), binding inflation
// (layouts are inflated through the Android LayoutInflater while the context is current, so the MvvmCross views created
// from the layout - lists, spinners, frame controls - bind their items with it; a view's MvxBind attribute binds it in
// that context) and the layout inflater holders.
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Binding.Binders;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>Something that has the layout inflater to inflate views with.</summary>
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Binders
{
    /// <summary>The binding contexts whose layouts are being inflated on this thread (innermost last).</summary>
    public static class MvxBindingInflationScope
    {
        [ThreadStatic]
        private static Stack<MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext>? contexts;

        public static MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext? Current
            => contexts is { Count: > 0 } ? contexts.Peek() : null;

        public static IDisposable Enter(MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext context)
        {
            (contexts ??= new()).Push(context);
            return new Exit();
        }

        private sealed class Exit : IDisposable
        {
            private bool done;

            public void Dispose()
            {
                if (done)
                    return;
                done = true;
                contexts?.Pop();
            }
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext, IMvxLayoutInflaterHolder
    {
        IMvxLayoutInflaterHolder? LayoutInflaterHolder { get; set; }

        View BindingInflate(int resourceId, ViewGroup? viewGroup);

        View BindingInflate(int resourceId, ViewGroup? viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private Context? context;

        public MvxAndroidBindingContext(Context? context, IMvxLayoutInflaterHolder? layoutInflaterHolder, object? source = null)
            : base(source)
        {
            this.context = context;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public Context? Context
        {
            get => context ?? LayoutInflaterHolder?.LayoutInflater?.Context;
            set => context = value;
        }

        public IMvxLayoutInflaterHolder? LayoutInflaterHolder { get; set; }

        public LayoutInflater LayoutInflater
            => LayoutInflaterHolder?.LayoutInflater
               ?? (Context != null ? LayoutInflater.From(Context) : throw new MvxException("The binding context has neither a layout inflater nor a context"));

        public virtual View BindingInflate(int resourceId, ViewGroup? viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);

        public virtual View BindingInflate(int resourceId, ViewGroup? viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflater.CloneInContext(LayoutInflater.Context);
            inflater.Factory2 = new MvxBindFactory(this, LayoutInflater);
            using (MvxBindingInflationScope.Enter(this))
                return inflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
    }

    /// <summary>The views of a layout that carry an MvxBind attribute ("Target SourcePath; ..."): created as the layout
    /// names them, each binding registered in the inflating context (other views are left to the inflater's own factories).</summary>
    internal sealed class MvxBindFactory : Java.Lang.Object, LayoutInflater.IFactory2
    {
        private readonly IMvxBindingContext context;
        private readonly LayoutInflater original;

        public MvxBindFactory(IMvxBindingContext context, LayoutInflater original)
        {
            this.context = context;
            this.original = original;
        }

        public View? OnCreateView(View? parent, string name, Context viewContext, global::Android.Util.IAttributeSet attrs)
        {
            var view = original.Factory2?.OnCreateView(parent, name, viewContext, attrs) ?? original.Factory?.OnCreateView(name, viewContext, attrs);
            var bind = attrs?.GetAttributeValue(global::Android.Views.XmlAttributeSet.AppNs, "MvxBind");
            if (string.IsNullOrWhiteSpace(bind))
                return view;
            view ??= LayoutInflater.Instantiate(LayoutInflater.ResolveViewType(name) ?? throw new InflateException("Error inflating class " + name), viewContext, attrs, name);
            foreach (var description in bind.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var parts = description.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                context.RegisterBinding(view, new MvvmCross.Binding.Bindings.MvxFullBinding(new MvvmCross.Binding.Bindings.MvxBindingRequest
                {
                    Target = view,
                    TargetName = parts[0],
                    SourcePaths = new List<string> { parts.Length > 1 ? parts[1] : string.Empty },
                }));
            }
            return view;
        }

        public View? OnCreateView(string name, Context viewContext, global::Android.Util.IAttributeSet attrs) => OnCreateView(null, name, viewContext, attrs);
    }

    /// <summary>The binding context of the layout being inflated, for views created during the inflation.</summary>
    public static class MvxAndroidBindingContextHelpers
    {
        public static IMvxAndroidBindingContext? Current() => MvxBindingInflationScope.Current;

        /// <summary>A binding context inflating with the context's own layout inflater.</summary>
        internal static MvxAndroidBindingContext ForContext(Context context)
            => new(context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        /// <summary>Inflates the layout through the owner's Android binding context.</summary>
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup? viewGroup)
            => owner.AndroidBindingContext().BindingInflate(resourceId, viewGroup);

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup? viewGroup, bool attachToRoot)
            => owner.AndroidBindingContext().BindingInflate(resourceId, viewGroup, attachToRoot);

        private static IMvxAndroidBindingContext AndroidBindingContext(this IMvxBindingContextOwner owner)
            => owner.BindingContext as IMvxAndroidBindingContext
               ?? throw new MvxException("{0} has no Android binding context", owner.GetType().Name);
    }
}
