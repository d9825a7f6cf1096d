/*
 * Adapter that chooses item views through an ITemplateSelector. GetItemViewType asks the selector
 * for a view type and records the item in currentItemViewModel. OnCreateViewHolder then uses that
 * recorded item as the data context of the new holder's binding context. This relies on the item
 * for a new holder being the one passed to the most recent GetItemViewType call. A holder is built
 * either by inflating a layout id or by constructing a view class, and the holder type comes from
 * the selector in both cases.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.UI.Platforms.Droid.TemplateSelectors;

using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using System;

namespace RENRILIO.UI.Platforms.Droid.Adapters
{
    public class RecyclerViewBindableAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Shared between the two overrides; it is set only in GetItemViewType.
        /// </summary>
        private object currentItemViewModel;

        public RecyclerViewBindableAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        { }

        /// <summary>
        /// Lets the Android runtime wrap an existing Java peer.
        /// </summary>
        public RecyclerViewBindableAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        public override int GetItemViewType(int position)
        {
            currentItemViewModel = GetItem(position);
            var viewType = ItemTemplateSelector?.GetItemViewType(currentItemViewModel);
            // A null from the selector, or a missing selector, hands an ArgumentException and -1
            // to ThrowThenHandle, whose result becomes the view type.
            return viewType
                ?? ExceptionExtensions.ThrowThenHandle(
                    new ArgumentException(),
                    -1,
                    message: $"viewType not found for {currentItemViewModel?.GetType().Name}"
                );
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The negated type pattern also catches a null selector.
            if (ItemTemplateSelector is not ITemplateSelector templateSelector)
            {
                ExceptionExtensions.ThrowThenHandle(
                    message: $"Can't create view holder for {currentItemViewModel?.GetType().Name} with help of {ItemTemplateSelector?.GetType().Name}",
                    exception: new ArgumentException()
                );
                return null;
            }

            var context = parent.Context;
            var layoutInflaterHolder = BindingContext?.LayoutInflaterHolder;
            // The remembered item becomes the data context of the holder's bindings.
            var bindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, currentItemViewModel);

            var itemLayoutId = templateSelector.GetItemLayoutId(viewType);
            View view;
            Type viewClassType;
            // A layout id of 0 means the view type is tied to a view class rather than a layout.
            if (itemLayoutId is not 0)
            {
                view = InflateViewForHolder(parent, itemLayoutId, bindingContext);
                viewClassType = templateSelector.GetItemViewHolderType(itemLayoutId);
            }
            else
            {
                var type = templateSelector.GetItemViewType(viewType);

                type.ThrowIfNull(nameof(type));
                // The view class needs a public constructor that takes a Context.
                view = Activator.CreateInstance(type, context) as View;

                view.ThrowIfNull(nameof(view));
                viewClassType = templateSelector.GetItemViewHolderType(type);
            }

            // The holder type needs a constructor taking the view and the binding context.
            var viewHolder = Activator.CreateInstance(viewClassType, view, bindingContext) as MvxRecyclerViewHolder;
            viewHolder.ThrowIfNull(nameof(viewHolder));

            return viewHolder;
        }
    }
}
