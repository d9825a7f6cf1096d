/*
 * Abstract list item view that, from its constructor, lets subclasses find child views in the
 * inflated template and then describe their bindings on one fluent binding set.
 */
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Widget;

namespace Assistant.Droid.ViewHolders.Abstract
{
    public abstract class BindableListItemView<TItemViewModel> : MvxListItemView
    {
        protected abstract void InitView(View itemView);
        protected abstract void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<TItemViewModel>,  TItemViewModel> bindingSet);

        protected BindableListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext, ViewGroup parent, int templateId) :
            base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            // Views are looked up first so the bindings described next can refer to them.
            InitView(Content);
            CreateListItemBindingSet();
        }

        private void CreateListItemBindingSet()
        {
            // Disposing the set when the method ends applies the bindings the subclass described.
            using var set = this.CreateBindingSet<BindableListItemView<TItemViewModel>, TItemViewModel>();
            CreateBindingSet(set);
        }
    }
}
