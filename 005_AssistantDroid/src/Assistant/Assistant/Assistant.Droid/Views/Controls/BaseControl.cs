/*
 * Base for MvvmCross frame controls that take a typed view model from their data context once
 * content is set, then let subclasses set up views and bindings. OnContentSet fixes the order:
 * cast DataContext to TViewModel, call InitView, then build a binding set, hand it to
 * CreateBindings and dispose it, which applies the bindings described.
 */
using System;

using Android.Content;
using Android.Util;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using Android.Runtime;

namespace Assistant.Droid.Views.Controls
{
    public abstract class BaseControl<TViewModel> : MvxFrameControl
    {
        public TViewModel ViewModel { get; private set; }


        protected BaseControl(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected BaseControl(int templateId, Context context, IAttributeSet attrs) : base(templateId, context, attrs) { }
        protected BaseControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnContentSet()
        {
            base.OnContentSet();

            // This is a direct cast, so a DataContext of another type throws InvalidCastException
            // here, before InitView runs.
            ViewModel = (TViewModel)DataContext;

            InitView();

            CreateViewBindingSet();
        }

        protected virtual void InitView()
        {
        }

        protected virtual void CreateBindings(MvxFluentBindingDescriptionSet<BaseControl<TViewModel>, TViewModel> bindingSet)
        {
        }


        private MvxFluentBindingDescriptionSet<BaseControl<TViewModel>, TViewModel> CreateBindingSet()
        {
            return this.CreateBindingSet<BaseControl<TViewModel>, TViewModel>();
        }

        private void CreateViewBindingSet()
        {
            using (var bindingSet = CreateBindingSet())
            {
                CreateBindings(bindingSet);
            }
        }
    }
}
