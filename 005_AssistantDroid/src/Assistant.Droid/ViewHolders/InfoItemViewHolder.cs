/*
 * Recycler row that shows a title and a value in two text views, bound to the view model's Title
 * and Text.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Assistant.ViewModel.Items;
using RENRILIO.UI.Platforms.Droid.ViewHolders;

namespace Assistant.Droid.ViewHolders
{
    public class InfoItemViewHolder : BindableViewHolder<InfoItemViewModel>
    {
        private TextView _titleTextView;
        private TextView _valueTextView;

        public InfoItemViewHolder(System.IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        { }

        public InfoItemViewHolder(View itemView, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext context)
            : base(itemView, context)
        { }

        protected override void InitView(View itemView)
        {
            // The divider background is applied in code to each row before its child views are
            // looked up.
            itemView.SetBackgroundResource(Resource.Drawable.pick_list_divider_background);

            _titleTextView = itemView.FindViewById<TextView>(Resource.Id.titleTextView);
            // The value view has the id textTextView and is the target of the Text binding below.
            _valueTextView = itemView.FindViewById<TextView>(Resource.Id.textTextView);
        }

        protected override void CreateBindingSet(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BindableViewHolder<InfoItemViewModel>, InfoItemViewModel> itemSet)
        {
            // Neither binding names a target property, so each binds to the text view's default
            // property.
            itemSet
                .Bind(_titleTextView)
                    .To(vm => vm.Title);

            itemSet
                .Bind(_valueTextView)
                    .To(vm => vm.Text);
        }
    }
}
