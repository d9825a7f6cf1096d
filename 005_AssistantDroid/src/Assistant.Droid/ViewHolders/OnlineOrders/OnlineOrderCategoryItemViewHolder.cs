/*
 * Shows one online-order category as a card. InitView reads the border width from a dimension
 * resource and finds the child views, then CreateBindingSet binds them to the item view model. One
 * category Value feeds several converters, so it decides the card stroke colour, the icon
 * drawable, both icon tints and the title colour. IsSelected decides the stroke width and the root
 * view's selected state, and Name and Count fill the two text views.
 */
using Android.Views;
using Android.Widget;
using Assistant.Converters;
using Assistant.Droid.Bindings;
using Assistant.Droid.Converters;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders.Items;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Google.Android.Material.Card;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using AResource = Android.Resource;

namespace Assistant.Droid.ViewHolders.OnlineOrders
{
    public class OnlineOrderCategoryItemViewHolder : BindableViewHolder<OnlineOrderCategoryItemViewModel>
    {
        int _borderWidth;

        MaterialCardView _cardView;
        ImageView _categoryTypeImageView;
        ImageView _categoryArrowImageView;
        TextView _categoryTitle;
        TextView _categoryCount;

        public OnlineOrderCategoryItemViewHolder(nint handle, Android.Runtime.JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        public OnlineOrderCategoryItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            // Loaded before the views are found so the field holds the dimension before any
            // binding converts IsSelected; left at its default of 0, a selected card would show no
            // border.
            InitResources();

            // The layout's root view itself is used as the card; because of the as cast, a root of
            // another type gives null here instead of throwing.
            _cardView = itemView as MaterialCardView;
            _categoryTypeImageView = itemView.FindViewById<ImageView>(Resource.Id.imageView_CategoryType);
            _categoryArrowImageView = itemView.FindViewById<ImageView>(Resource.Id.imageView_Arrow);
            _categoryTitle = itemView.FindViewById<TextView>(Resource.Id.textView_CategoryTitle);
            _categoryCount = itemView.FindViewById<TextView>(Resource.Id.textView_CategoryCount);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineOrderCategoryItemViewModel>, OnlineOrderCategoryItemViewModel> itemSet)
        {
            itemSet.Bind(_cardView)
                .For(v => v.StrokeColor)
                .To(vm => vm.Value)
                .WithConversion<EnumToIntColorConverter>();

            // The lambda reads _borderWidth each time it converts: IsSelected true gives the
            // dimension's pixel width, and false gives 0, which hides the stroke.
            itemSet.Bind(_cardView)
                .For(v => v.StrokeWidth)
                .To(vm => vm.IsSelected)
                .WithConversion(
                    (bool value) => value ? _borderWidth : 0,
                    null
                );

            // Copies IsSelected onto the root view's Android selected state as well, alongside the
            // stroke width change above.
            itemSet.Bind(ItemView)
                .For(v => v.Selected)
                .To(vm => vm.IsSelected);

            itemSet.Bind(_categoryTypeImageView)
                .For(v => v.BindDrawableId())
                .To(vm => vm.Value)
                .WithConversion<OnlineOrderCategoryToDrawableIdConverter>();

            itemSet.Bind(_categoryTypeImageView)
                .For(v => v.BindTint())
                .To(vm => vm.Value)
                .WithConversion<EnumToColorConverter>();

            itemSet.Bind(_categoryArrowImageView)
                .For(v => v.BindTint())
                .To(vm => vm.Value)
                .WithConversion<EnumToColorConverter>();

            itemSet.Bind(_categoryTitle)
                .To(vm => vm.Name);

            itemSet.Bind(_categoryTitle)
                .For(v => v.BindTextColor())
                .To(vm => vm.Value)
                .WithConversion<EnumToColorConverter>();

            itemSet.Bind(_categoryCount)
                .To(vm => vm.Count);
        }

        private void InitResources()
        {
            _borderWidth = Resource.Dimension.online_order_category_border_width.GetIntDimen();
        }
    }
}
