/*
 * Expandable list adapter that builds group and child rows through MvvmCross binding. For each
 * child row, ItemTemplateSelector supplies a view type and a layout id. CreateBindableView then
 * builds the view-holder type the selector names, or falls back to the base view. Group header
 * rows use GroupViewType when it is set. The expand and collapse callbacks copy the state into the
 * group's ExpandableFilterItemViewModel through IsExpanded.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using RENRILIO.UI.Platforms.Droid.TemplateSelectors;
using MvvmCross.Binding.Attributes;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using Assistant.ViewModel.Abstract;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Assistant.Droid.Adapters
{
    public class ExpandableListAdapter : MvxExpandableListAdapter
    {
        private IMvxTemplateSelector _itemTemplateSelector;
        
        public ExpandableListAdapter(Context context)
            : base(context)
        {
        }

        public ExpandableListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
        }

        protected ExpandableListAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Assigning the same selector instance does nothing. A new selector refreshes the list
        /// only when an ItemsSource exists.
        /// </summary>
        [MvxSetToNullAfterBinding]
        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get { return _itemTemplateSelector; }
            set
            {
                if (_itemTemplateSelector == value)
                    return;

                _itemTemplateSelector = value;
                if (ItemsSource != null)
                {
                    NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// The type needs a constructor that takes the context, layout inflater holder, data
        /// context, parent and template id, because GetGroupViewHeader creates it through
        /// Activator.CreateInstance with exactly those arguments.
        /// </summary>
        public Type GroupViewType { get; set; }

        public override void OnGroupExpanded(int groupPosition)
        {
            base.OnGroupExpanded(groupPosition);
            SetIsExpandedForRawGroup(groupPosition, true);
        }

        public override void OnGroupCollapsed(int groupPosition)
        {
            base.OnGroupCollapsed(groupPosition);
            SetIsExpandedForRawGroup(groupPosition, false);
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // There is no fallback here: a child row cannot be built without a selector.
            if (ItemTemplateSelector == null)
            {
                throw new InvalidOperationException($"{nameof(ItemTemplateSelector)} is null or not the default template selector");
            }

            var item = GetRawItem(groupPosition, childPosition);
            var itemViewType = ItemTemplateSelector.GetItemViewType(item);
            var templateId = ItemTemplateSelector.GetItemLayoutId(itemViewType);
            return GetBindableView(convertView, item, parent, templateId);
        }

        protected override IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            IMvxListItemView newView;
            // The group template id sends header creation to GetGroupViewHeader. Every other id is
            // treated as a child template.
            if (GroupTemplateId == templateId)
            {
                newView = GetGroupViewHeader(dataContext, parent, templateId);
            }
            else
            {
                if (ItemTemplateSelector is ITemplateSelector itemTemplateSelector)
                {
                    // The view-holder type is looked up per template id and built by reflection.
                    // If the created object is not an MvxListItemView, the as-cast yields null.
                    newView = Activator.CreateInstance(itemTemplateSelector.GetItemViewHolderType(templateId), Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId) as MvxListItemView;
                }
                else
                {
                    newView = base.CreateBindableView(dataContext, parent, templateId);
                }
            }

            return newView;
        }

        private IMvxListItemView GetGroupViewHeader(object dataContext, ViewGroup parent, int templateId)
        {
            IMvxListItemView newView;
            if (GroupViewType != null)
            {
                newView = Activator.CreateInstance(GroupViewType, Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId) as MvxListItemView;
            }
            else
            {
                newView = base.CreateBindableView(dataContext, parent, templateId);
            }

            return newView;
        }

        private void SetIsExpandedForRawGroup(int groupPosition, bool isExpanded)
        {
            // Groups that are not ExpandableFilterItemViewModel are left untouched.
            if (GetRawGroup(groupPosition) is ExpandableFilterItemViewModel vm)
            {
                vm.IsExpanded = isExpanded;
            }
        }   
    }
}
