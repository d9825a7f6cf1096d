/*
 * Adds a collapsible section to a hideable list row. The item's IsExpanded is bound to the
 * holder's IsExpanded property, which pushes it into an ExpandableContainer, and PropertyName is
 * bound to a title TextView. InitView must find both views before CreateBindingSet or the
 * IsExpanded setter runs, because both use them without null checks. Subclasses fill the container
 * with their own layout through InflateExpandableView.
 */
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.Droid.Views.Controls;
using Assistant.ViewModel.Abstract;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class ExpandableViewHolderBase<T> : HideableViewHolderBase<T> where T : ExpandableItemViewModel
    {
        private bool _isExpanded;
        private TextView _titleTextView;
        private ExpandableContainer _expandableContainer;

        public ExpandableViewHolderBase(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public ExpandableViewHolderBase(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        public virtual bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The chained assignment stores value in both the container and the field. The
                // getter returns the field, so it reports the last value set here, not a later
                // change made on the container itself.
                _isExpanded = ExpandableContainer.IsExpanded = value;
            }
        }

        protected TextView TitleTextView => _titleTextView;
        protected ExpandableContainer ExpandableContainer => _expandableContainer;

        protected override void InitView(View itemView)
        {
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            _expandableContainer = itemView.FindViewById<ExpandableContainer>(Resource.Id.expandableContainerView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<T>, T> itemSet)
        {
            itemSet.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
            itemSet.Bind(_titleTextView).To(vm => vm.PropertyName);
        }

        protected void InflateExpandableView(int layoutId)
        {
            // The inflated layout is attached as a child of the container, so each call adds
            // another copy. Nothing is inflated if LayoutInflater.From yields null.
            LayoutInflater.From(ItemView.Context)?.Inflate(layoutId, _expandableContainer, true);
        }
    }
}
