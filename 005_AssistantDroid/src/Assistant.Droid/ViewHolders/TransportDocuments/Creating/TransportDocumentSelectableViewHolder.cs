/*
 * Binds a selectable transport document card to its item view model, including a nested horizontal
 * badges list and a weight label created in code. InitView first builds the two TextAppearanceSpan
 * styles, then finds the card views and hides the action button. It then inflates the badge layout
 * into the card container and configures the badges RecyclerView and the weight label.
 * CreateBindingSet uses all of these, passing the spans as converter parameters, so InitView must
 * finish before the bindings are created. Status drives both the status text and its background
 * color, and IsSelected toggles the selection mark.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Converters;
using Assistant.Droid.Decorators;
using Assistant.Droid.Extensions;
using Assistant.ViewModel;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using RENRILIO.UI.Platforms.Droid.ViewHolders;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android.Binding;
using Application = Android.App.Application;
using Resource = Assistant.Droid.Resource;

namespace Assistant.Droid.ViewHolders.TransportDocuments.Creating
{
    public class TransportDocumentSelectableViewHolder : BindableViewHolder<TransportDocumentsSelectableItemViewModel>
    {
        /// <summary>
        /// Style applied to the document name through StringToSpannableStringConverter; it is built
        /// in InitResources and captured as a binding parameter.
        /// </summary>
        private TextAppearanceSpan _documentTypeSpan;
        /// <summary>
        /// Style applied to the creation date text in the same way, and it also sets the secondary
        /// text color.
        /// </summary>
        private TextAppearanceSpan _timeTextAppearanceSpanSpan;

        /// <summary>
        /// Created in code by InitWeightTextView rather than looked up in the layout.
        /// </summary>
        private TextView _weightTextView;
        private MvxRecyclerView _badgesRecyclerView;
        private TextView _priceTextView;
        private TextView _statusTextView;
        private TextView _documentNameTextView;
        private TextView _clientPhoneTextView;
        private TextView _dateOfCreationTextView;
        private ImageView _selectionImageView;
        private FrameLayout _containerLayout;

        public TransportDocumentSelectableViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public TransportDocumentSelectableViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void InitView(View itemView)
        {
            // The spans must exist before CreateBindingSet captures them as converter parameters,
            // so they are created before anything else.
            InitResources();
            _documentNameTextView = itemView.FindViewById<TextView>(Resource.Id.textView_documentName);
            _clientPhoneTextView = itemView.FindViewById<TextView>(Resource.Id.textView_clientPhone);
            _dateOfCreationTextView = itemView.FindViewById<TextView>(Resource.Id.textView_dateOfCreation);
            var actionButton = itemView.FindViewById<ImageButton>(Resource.Id.imageButton_action);
            // Invisible rather than Gone, so the button is hidden but still takes up its space in
            // the layout.
            actionButton.Visibility = ViewStates.Invisible;
            _selectionImageView = itemView.FindViewById<ImageView>(Resource.Id.imageView_selection);
            _priceTextView = itemView.FindViewById<TextView>(Resource.Id.textView_price);
            _statusTextView = itemView.FindViewById<TextView>(Resource.Id.textView_status);
            _containerLayout = itemView.FindViewById<FrameLayout>(Resource.Id.container_card);
            // Attaches the badge layout to the card container; the badges RecyclerView lookup on
            // the next line comes after this inflation.
            LayoutInflater.FromContext(itemView.Context).Inflate(Resource.Layout.holder_transport_document_badge, _containerLayout, true);
            _badgesRecyclerView = itemView.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView_badges);
            InitBadgesRecyclerView();
            // Runs last, so the weight label is added after the inflated badge layout and becomes
            // the topmost child drawn in the card's FrameLayout.
            InitWeightTextView(itemView);
        }

        protected override void CreateBindingSet(MvxFluentBindingDescriptionSet<BindableViewHolder<TransportDocumentsSelectableItemViewModel>, TransportDocumentsSelectableItemViewModel> itemSet)
        {
            itemSet.Bind(_documentNameTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.Name)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentTypeSpan });
            itemSet.Bind(_clientPhoneTextView)
                .For(v => v.Text)
                .To(vm => vm.Subtitle);
            itemSet.Bind(_dateOfCreationTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.CreatedAt)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _timeTextAppearanceSpanSpan });
            itemSet.Bind(_selectionImageView)
                .For(v => v.BindVisible())
                .To(vm => vm.IsSelected);
            // The adapter built by BindItem uses the badge item layout and BadgeItemViewHolder,
            // and it takes its items from Badges.
            itemSet.Bind(_badgesRecyclerView.BindItem<RecyclerViewBindableAdapter, BadgeItemViewModel, BadgeItemViewHolder>(BindingContext, Resource.Layout.item_transport_document_badge))
                .For(v => v.ItemsSource)
                .To(vm => vm.Badges);
            // Status has two bindings, one for its text form and one for the background color, so
            // both reflect the same enum value.
            itemSet.Bind(_statusTextView)
                .For(v => v.Text)
                .To(vm => vm.Status)
                .WithConversion<EnumToStringPresentationConverter>();
            itemSet.Bind(_statusTextView)
                .For(v => v.BindBackgroundColor())
                .To(vm => vm.Status)
                .WithConversion<EnumToColorConverter>();
            itemSet.Bind(_priceTextView)
                .For(v => v.Text)
                .To(vm => vm.TotalPriceStringPresentation);
            itemSet.Bind(_weightTextView)
                .To(vm => vm.Weight);
        }

        private void InitWeightTextView(View itemView)
        {
            // Full width and content height inside the card's FrameLayout; the End text gravity
            // set below places the weight at the end side of that width.
            var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            _weightTextView = new TextView(itemView.Context);
            _weightTextView.SetTextColor(Android.Content.Res.ColorStateList.ValueOf(Resource.Color.tertiary.GetColor()));
            // The unit is Px, so the text_size_large value from GetIntDimen is applied as raw
            // pixels.
            _weightTextView.SetTextSize(Android.Util.ComplexUnitType.Px, Resource.Dimension.text_size_large.GetIntDimen());
            _weightTextView.Gravity = GravityFlags.End | GravityFlags.Bottom;
            var containerLayout = itemView.FindViewById<FrameLayout>(Resource.Id.container_card);
            containerLayout.AddView(_weightTextView, layoutParams);
        }

        private void InitBadgesRecyclerView()
        {
            var layoutManager = new MvxGuardedLinearLayoutManager(_badgesRecyclerView.Context)
            {
                Orientation = LinearLayoutManager.Horizontal
            };
            // A fixed size tells RecyclerView that changes to the items do not resize the list
            // itself, which lets it skip re-measuring on updates.
            _badgesRecyclerView.HasFixedSize = true;
            _badgesRecyclerView.SetLayoutManager(layoutManager);
            // The delta_unit offset goes into the decoration's second argument, and the others are
            // zero.
            var offset = Resource.Dimension.delta_unit.GetIntDimen();
            var decoration = new RecyclerItemDecoration(0, offset, 0, 0);
            _badgesRecyclerView.AddItemDecoration(decoration);
        }

        private void InitResources()
        {
            var resources = Application.Context.Resources;
            // GetDimension returns a float pixel size and the cast truncates it; for example, 14.7
            // becomes 14.
            var totalCountSize = (int)resources.GetDimension(Resource.Dimension.text_size_document_type);
            _documentTypeSpan = new TextAppearanceSpan("@font/roboto_bold", TypefaceStyle.Bold, totalCountSize, null, null);
            var dayOfTime = (int)resources.GetDimension(Resource.Dimension.text_size12);
            // Same pattern using text_size12, with the secondary color as the text color; the last
            // argument, the link color, is null.
            _timeTextAppearanceSpanSpan = new TextAppearanceSpan("@font/roboto", TypefaceStyle.Normal, dayOfTime, Android.Content.Res.ColorStateList.ValueOf(Resource.Color.secondary.GetColor()), null);
        }
    }
}
