/*
 * Shows one online order as a row in a RecyclerView list, binding the client number, department,
 * store, comment marker, badges, processed-item count and a timer with a primary action button to
 * an OnlineOrderDocumentItemViewModel. InitView looks up the header views, inflates the order body
 * into the container frame, and then prepares the span, the badge list and the action views.
 * CreateBindingSet then wires those views to the view model. The span and every view field are
 * read when the bindings are built, so InitView must have run before CreateBindingSet.
 */
using System;
using System.Linq.Expressions;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Droid.Converters;
using Assistant.Droid.Decorators;
using Assistant.Droid.ViewHolders.Abstract;
using Assistant.ViewModel.OnlineOrders.Items;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Bindings.Extensions;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Google.Android.Material.Button;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Assistant.Converters;
using Assistant.ViewModel;
using AndroidX.RecyclerView.Widget;

namespace Assistant.Droid.ViewHolders.OnlineOrders
{
    public class OnlineOrderItemViewHolder : DocumentBindableViewHolderBase<OnlineOrderItemEntity, OnlineOrderDocumentItemViewModel, OnlineOrderRequestQuickActions>
    {
        #region Fields

        /// <summary>
        /// Built once in InitResources and passed as the converter parameter for the
        /// processed-count text, so every formatted count in this row shares the same font, size
        /// and color.
        /// </summary>
        private TextAppearanceSpan _processedCountTextAppearanceSpan;

        #endregion

        #region Controls

        private TextView _clientNumberTextView;
        private TextView _departmentTextView;
        private TextView _storeTextView;
        private FrameLayout _containerLayout;
        private ImageView _commentImageView;
        private MvxRecyclerView _badgesRecyclerView;
        private TextView _processedCountTextView;

        /// <summary>
        /// These two views are looked up in InitActionableView rather than with the other controls,
        /// but they are bound in the same binding set.
        /// </summary>
        private TextView _timerTextView;
        private MaterialButton _primaryActionButton;

        #endregion

        #region Constructors

        public OnlineOrderItemViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public OnlineOrderItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        #endregion

        #region Protected methods

        protected override void InitView(View itemView)
        {
            // The base call runs first so that it can set up its own views, such as MenuImageView,
            // which is bound later.
            base.InitView(itemView);

            _clientNumberTextView = itemView.FindViewById<TextView>(Resource.Id.client_number_text_view);
            _departmentTextView = itemView.FindViewById<TextView>(Resource.Id.department_text_view);
            _storeTextView = itemView.FindViewById<TextView>(Resource.Id.store_text_view);
            _containerLayout = itemView.FindViewById<FrameLayout>(Resource.Id.container_layout);

            var inflater = LayoutInflater.FromContext(itemView.Context);
            // With attachToRoot set to true, the order layout becomes a child of the container.
            // The views that follow are looked up only after this call, so views that come from
            // the inflated layout can be found.
            inflater!.Inflate(Resource.Layout.online_order_item_layout, _containerLayout, true);

            _badgesRecyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.badges_recycler_view);
            _processedCountTextView = itemView.FindViewById<TextView>(Resource.Id.processed_items_count_text_view);
            _commentImageView = itemView.FindViewById<ImageView>(Resource.Id.comment_image);

            // The span has to exist before CreateBindingSet passes it to the converter. If it were
            // still null at that point, the converter would receive a null parameter.
            InitResources();
            InitBadgesRecyclerView();
            InitActionableView(itemView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<OnlineOrderDocumentItemViewModel>, OnlineOrderDocumentItemViewModel> itemSet)
        {
            base.CreateBindingSet(itemSet);

            itemSet.Bind(_clientNumberTextView).To(vm => vm.ClientNumber);
            itemSet.Bind(_departmentTextView).To(vm => vm.Department);
            itemSet.Bind(_storeTextView).To(vm => vm.Store);
            // Text and visibility both come from Store. Visibility goes through
            // NullToBoolConverter, so the store line depends on whether a store value is present.
            itemSet.Bind(_storeTextView).For(v => v.BindVisible()).To(vm => vm.Store).WithConversion<NullToBoolConverter>();
            itemSet.Bind(_commentImageView).For(v => v.BindVisible()).To(vm => vm.HasComment1C);
            // BindItem supplies an adapter that inflates badge_item_view_holder for each
            // BadgeItemViewModel, and that adapter's ItemsSource follows the Badges collection.
            itemSet.Bind(_badgesRecyclerView.BindItem<RecyclerViewBindableAdapter, BadgeItemViewModel, BadgeItemViewHolder>(BindingContext, Resource.Layout.badge_item_view_holder)).For(v => v.ItemsSource).To(vm => vm.Badges);
            itemSet.Bind(_processedCountTextView).For(v => v.BindTextFormatted()).To(vm => vm.ProcessedItemsStringPresentation).WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _processedCountTextAppearanceSpan });
            itemSet.Bind(_timerTextView).For(v => v.Text).To(vm => vm.ProcessDocument.MinutesElapsedStringPresentation);
            // The timer is shown under the same flag that enables the button,
            // CanExecutePrimaryContextAction.
            itemSet.Bind(_timerTextView).For(v => v.BindVisible()).To(vm => vm.ProcessDocument.CanExecutePrimaryContextAction);
            // The button's visibility comes from the elapsed-minutes text through
            // EmptyToBoolConverter, not from the action flag. Its enabled state is bound
            // separately, below.
            itemSet.Bind(_primaryActionButton).For(v => v.BindVisible()).To(vm => vm.ProcessDocument.MinutesElapsedStringPresentation).WithConversion<EmptyToBoolConverter>();
            itemSet.Bind(_primaryActionButton).For(v => v.Text).To(vm => vm.ProcessDocument.PrimaryActionName);
            itemSet.Bind(_primaryActionButton).For(v => v.BindClick()).To(vm => vm.ProcessDocument.PrimaryContextActionCommand);
            itemSet.Bind(_primaryActionButton).For(v => v.Enabled).To(vm => vm.ProcessDocument.CanExecutePrimaryContextAction);
            // The stroke color and the text color are both derived from DocumentStatus, each
            // through its own converter with the parameter true.
            itemSet.Bind(_primaryActionButton).For(v => v.StrokeColor).To(vm => vm.DocumentStatus).WithConversion<OnlineOrderDocumentStatusToStrokeColorConverter>(true);
            itemSet.Bind(_primaryActionButton).For(v => v.BindTextColor()).To(vm => vm.DocumentStatus).WithConversion<EnumToColorConverter>(true);
            itemSet.Bind(MenuImageView).For(v => v.BindVisible()).To(vm => vm.HasQuickActions);
        }

        #endregion

        #region Private methods

        private void InitResources()
        {
            var size = Resource.Dimension.zero_size.GetIntDimen();
            var textColorStateList = Resource.Color.white.GetColor();
            // The span combines the roboto font family, the zero_size dimension as its size and a
            // ColorStateList holding only the white color. The trailing link-color argument is
            // passed as null.
            _processedCountTextAppearanceSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, size, ColorStateList.ValueOf(textColorStateList), null!);
        }

        private void InitBadgesRecyclerView()
        {
            var layoutManager = new MvvmCross.DroidX.RecyclerView.MvxGuardedLinearLayoutManager(_badgesRecyclerView.Context);
            // The badges are laid out in a single horizontal row.
            layoutManager.Orientation = LinearLayoutManager.Horizontal;
            // Telling RecyclerView its size does not depend on adapter contents lets it skip a
            // full relayout when the badges change.
            _badgesRecyclerView.HasFixedSize = true;
            _badgesRecyclerView.SetLayoutManager(layoutManager);
            var itemSpacing = Resource.Dimension.default_quarter_margin.GetIntDimen();
            // The quarter-margin spacing is passed as the second of the four decoration arguments,
            // and the other three are zero.
            var itemDecoration = new RecyclerItemDecoration(0, itemSpacing, 0, 0);
            _badgesRecyclerView.AddItemDecoration(itemDecoration);
        }

        private void InitActionableView(View itemView)
        {
            _timerTextView = itemView.FindViewById<TextView>(Resource.Id.timer_text_view);
            _primaryActionButton = itemView.FindViewById<MaterialButton>(Resource.Id.button_next);
        }

        #endregion
    }
}
