/*
 * Bindable RecyclerView adapter that exposes the RecyclerView it is attached to through
 * ParentRecyclerView, so code holding the adapter can reach its host list. The property stays null
 * until OnAttachedToRecyclerView runs, and it is not cleared on detach.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RENRILIO.UI.Platforms.Droid.Adapters;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Assistant.Droid.Adapters
{
    public class ExpandableViewsBindableAdapter : RecyclerViewBindableAdapter
    {
        public RecyclerView ParentRecyclerView { get; private set; }

        public ExpandableViewsBindableAdapter(IMvxAndroidBindingContext bindingContext) 
            : base(bindingContext)
        {
        }

        public ExpandableViewsBindableAdapter(IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
            ParentRecyclerView = recyclerView;
        }
    }
}
