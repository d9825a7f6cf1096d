// Stand-in for MvvmCross's Android platform (MvvmCross.Platforms.Android.Binding.BindingContext, .Binding.Views,
// .Binding.Binders): the Android binding context (a binding context with a layout inflater), binding inflation
// (layouts are inflated through the Android LayoutInflater while the context is current, so the MvvmCross views created
// from the layout - lists, spinners, frame controls - bind their items with it) and the layout inflater holders.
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
            using (MvxBindingInflationScope.Enter(this))
                return LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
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
