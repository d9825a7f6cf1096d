/*
 * Maps item view model types to either a layout id or a view type, and maps those on to a view
 * holder type, for a RecyclerView adapter. A registered type's view type number is its position
 * among the registered keys. The layout and view lookups read the value at that same position,
 * which works because a dictionary's Keys and Values enumerate in matching order.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace RENRILIO.UI.Platforms.Droid.TemplateSelectors
{
    public class SingleTypeTemplateSelector : ITemplateSelector, IMvxTemplateSelector
    {
        /// <summary>
        /// Keyed by item view model type; the value is a boxed int layout id or a View-derived
        /// Type, depending on which RegisterImplementation made the entry.
        /// </summary>
        private readonly Dictionary<Type, object> typeMapping;
        /// <summary>
        /// Keyed by the layout id or view Type that is stored in typeMapping, and gives the view
        /// holder type.
        /// </summary>
        private readonly Dictionary<object, Type> viewMapping;

        protected SingleTypeTemplateSelector()
        {
            typeMapping = new Dictionary<Type, object>();
            viewMapping = new Dictionary<object, Type>();
        }

        public int ItemTemplateId { get; set; }

        public static SingleTypeTemplateSelector Create<TViewModel, TViewHolder>(int layoutId)
        {
            var singleTypeTemplateSelector = new SingleTypeTemplateSelector();
            singleTypeTemplateSelector.RegisterImplementation<TViewModel, TViewHolder>(layoutId);

            return singleTypeTemplateSelector;
        }

        public static SingleTypeTemplateSelector Create<TViewModel, TViewHolder, TViewType>() where TViewType : View
        {
            var multiTypeTemplateSelector = new SingleTypeTemplateSelector();
            multiTypeTemplateSelector.RegisterImplementation<TViewModel, TViewHolder, TViewType>();

            return multiTypeTemplateSelector;
        }

        public int GetItemViewType(object forItemObject)
        {
            if (forItemObject is null)
            {
                // Null items get 0, the same number as the first registered type.
                return 0;
            }

            var types = new List<Type>(typeMapping.Keys);
            // Matching uses the exact runtime type, so a subclass of a registered type, or any
            // unregistered type, yields -1. Example: registering A and then B makes a B item
            // return 1.
            return types.IndexOf(forItemObject.GetType());
        }

        public int GetItemLayoutId(int fromViewType)
        {
            var resourceIds = new List<object>(typeMapping.Values);
            var resourceObject = resourceIds[fromViewType];
            // Returns 0 when the entry at this position holds a view Type rather than a layout id.
            return (resourceObject as int?) ?? 0;
        }

        protected void RegisterImplementation<TViewModel, TViewHolder>(int layoutId)
        {
            // Add throws if the view model type, or the layout id, was registered before.
            typeMapping.Add(typeof(TViewModel), layoutId);
            viewMapping.Add(layoutId, typeof(TViewHolder));
        }

        protected void RegisterImplementation<TViewModel, TViewHolder, TViewType>() where TViewType : View
        {
            typeMapping.Add(typeof(TViewModel), typeof(TViewType));
            viewMapping.Add(typeof(TViewType), typeof(TViewHolder));
        }

        public Type GetItemViewType(int fromViewType)
        {
            var types = new List<object>(typeMapping.Values);
            var viewType = types[fromViewType];

            // Entries registered with a layout id fall back to the plain View type.
            return viewType as Type ?? typeof(View);
        }

        public Type GetItemViewHolderType(int layoutId)
        {
            var viewHolderType = viewMapping[layoutId];
            return viewHolderType;
        }

        public Type GetItemViewHolderType(Type viewType)
        {
            var viewHolderType = viewMapping[viewType];
            return viewHolderType;
        }
    }
}
