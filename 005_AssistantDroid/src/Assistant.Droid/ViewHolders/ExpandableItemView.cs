/*
 * List item view for an expandable filter entry, with a tick image whose Selected state follows
 * IsExpanded and a title text. Unlike the recycler holders, it derives from BindableListItemView
 * and is built from a layout inflater holder, a data context, a parent and a template id.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.Abstract;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Assistant.Droid.ViewHolders
{
    public class ExpandableItemView :
           BindableListItemView<ExpandableFilterItemViewModel>
    {
        private ImageView _tickImageView;
        private TextView _titleTextView;

        public ExpandableItemView(
            Context context,
            IMvxLayoutInflaterHolder layoutInflaterHolder,
            object dataContext,
            ViewGroup parent,
            int templateId)
            : base(context, layoutInflaterHolder, dataContext, parent, templateId)
        { }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableListItemView<ExpandableFilterItemViewModel>, ExpandableFilterItemViewModel> bindingSet)
        {
            // Selected is driven by IsExpanded, so the tick image's selected drawable state shows
            // whether the entry is expanded.
            bindingSet
                .Bind(_tickImageView)
                    .For(v => v.Selected)
                    .To(vm => vm.IsExpanded);

            bindingSet
                .Bind(_titleTextView)
                    .To(vm => vm.Title);
        }

        protected override void InitView(View itemView)
        {
            _tickImageView = itemView.FindViewById<ImageView>(Resource.Id.tickImageView);
            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
        }
    }
}
