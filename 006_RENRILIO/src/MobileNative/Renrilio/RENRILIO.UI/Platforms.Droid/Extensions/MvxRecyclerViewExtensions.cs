/*
 * Fluent helpers that prepare an MvxRecyclerView for binding. The first two methods create an
 * adapter of the requested type through reflection and attach a template selector that maps an
 * item view-model type to a view holder type and a layout id. BindItem with three type arguments
 * attaches a single-type selector, and BindMultiItems attaches a multi-type one. After
 * BindMultiItems, further pairs are added with the two-argument BindItem. Each method returns the
 * same view so that calls can be chained.
 */
using RENRILIO.Common;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.TemplateSelectors;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace RENRILIO.UI.Platforms.Droid.Extensions
{
    public static class MvxRecyclerViewExtensions
    {
        public static MvxRecyclerView BindItem<TRecyclerAdapter, TItemViewModel, TViewHolder>(
            this MvxRecyclerView recyclerView,
            IMvxBindingContext bindingContext,
            int layoutId
        ) where TRecyclerAdapter : RecyclerViewBindableAdapter
          where TViewHolder : class, IMvxRecyclerViewHolder
        {
            // The adapter is replaced first, because the selector is set on the adapter and would
            // otherwise be lost.
            recyclerView = InitializeWithAdapter<TRecyclerAdapter>(recyclerView, bindingContext);
            recyclerView.Adapter.ItemTemplateSelector = SingleTypeTemplateSelector.Create<TItemViewModel, TViewHolder>(layoutId);
            return recyclerView;
        }

        public static MvxRecyclerView BindMultiItems<TRecyclerAdapter, TItemViewModel, TViewHolder>(
            this MvxRecyclerView recyclerView,
            IMvxBindingContext bindingContext,
            int layoutId
        ) where TRecyclerAdapter : RecyclerViewBindableAdapter
          where TViewHolder : class, IMvxRecyclerViewHolder
        {
            recyclerView = InitializeWithAdapter<TRecyclerAdapter>(recyclerView, bindingContext);
            recyclerView.Adapter.ItemTemplateSelector = MultiTypeTemplateSelector.Create<TItemViewModel, TViewHolder>(layoutId);
            return recyclerView;
        }

        /// <summary>
        /// Adds one more view-model to holder mapping to a multi-type selector. Call it after
        /// BindMultiItems. With any other selector, or none, it does nothing and raises no error.
        /// </summary>
        public static MvxRecyclerView BindItem<TItemViewModel, TViewHolder>(
            this MvxRecyclerView recyclerView,
            int layoutId
        )
        {
            if (recyclerView.ItemTemplateSelector is IMultiTypeTemplateSelector multiTypeTemplateSelector)
                multiTypeTemplateSelector.Register<TItemViewModel, TViewHolder>(layoutId);

            return recyclerView;
        }

        private static MvxRecyclerView InitializeWithAdapter<TRecyclerAdapter>(
            this MvxRecyclerView recyclerView,
            IMvxBindingContext bindingContext
        ) where TRecyclerAdapter : RecyclerViewBindableAdapter
        {
            recyclerView.ThrowIfNull(nameof(recyclerView));
            bindingContext.ThrowIfNull(nameof(bindingContext));

            // An explicit cast, so a binding context that is not the Android kind throws
            // InvalidCastException here.
            var context = (IMvxAndroidBindingContext)bindingContext;
            Helpers.HandleIfThrows(() =>
            {
                // Reflection needs TRecyclerAdapter to have a public constructor that takes the
                // Android binding context, as RecyclerViewBindableAdapter does.
                recyclerView.Adapter = (TRecyclerAdapter)Activator.CreateInstance(typeof(TRecyclerAdapter), context);
                recyclerView.Adapter.ThrowIfNull(nameof(recyclerView.Adapter));
            });

            return recyclerView;
        }
    }
}
