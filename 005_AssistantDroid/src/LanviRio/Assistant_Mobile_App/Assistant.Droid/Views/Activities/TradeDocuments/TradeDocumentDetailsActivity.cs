/*
 * Shows one trade document: a formatted title, a list that mixes detail rows and info rows, the
 * total price, an optional discount row, and back and edit buttons. InitView finds the views,
 * builds the title span and sets the layout manager, and CreateBindings then ties them to
 * TradeDocumentDetailsViewModel. The view model's PhoneCopiedInteraction is bound one way into
 * this activity, whose setter subscribes to it and shows a snackbar each time it is raised. That
 * subscription is kept in a field and released when the interaction is replaced or the activity is
 * disposed.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.TradeDocuments;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Preview;
using RENRILIO.Converters;
using RENRILIO.UI.Platforms.Droid.Adapters;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using Google.Android.Material.Snackbar;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using Assistant.Resources;

namespace Assistant.Droid.Views.Activities.TradeDocuments
{
    [Activity(Label = nameof(TradeDocumentDetailsActivity), ScreenOrientation = ScreenOrientation.Portrait)]
    public class TradeDocumentDetailsActivity : AssistantBaseActivity<TradeDocumentDetailsViewModel>
    {
        /// <summary>
        /// Text style for the title, built in InitResources during InitView and passed as the
        /// converter parameter of the title binding in CreateBindings.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;
        
        private MvxRecyclerView _recyclerView;
        private ImageButton _backButton;
        private ImageButton _editDocumentButton;
        private TextView _titleTextView;
        private TextView _totalPriceTextView;
        private TextView _priceTextView;
        private ConstraintLayout _discountConstraintLayout;
        private TextView _totalDiscountTextView;
        private TextView _discountTextView;

        public TradeDocumentDetailsActivity() : base(Resource.Layout.activity_trade_document_details)
        {
        }
        
        private IMvxInteraction _phoneCopiedInteraction;
        /// <summary>
        /// Token returned by WeakSubscribe; disposing it ends the subscription.
        /// </summary>
        private IDisposable _phoneCopiedInteractionSubscription;
        public IMvxInteraction PhoneCopiedInteraction
        {
            get => _phoneCopiedInteraction;
            set
            {
                // Dropping the old subscription first means a re-bound interaction does not leave
                // a second handler that would show the snackbar twice.
                if (_phoneCopiedInteractionSubscription != null)
                    DisposePhoneCopiedInteractionSubscription();
                _phoneCopiedInteraction = value;
                // On each Requested event, a long snackbar with the copied message is shown,
                // anchored to the recycler view.
                _phoneCopiedInteractionSubscription = _phoneCopiedInteraction.WeakSubscribe("Requested", (s, e) => Snackbar.Make(_recyclerView, Strings.AppCopied, Snackbar.LengthLong).Show());
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            // The subscription is released only on an explicit dispose; a finalizer pass with
            // disposing false skips it.
            if (disposing)
                DisposePhoneCopiedInteractionSubscription();
            base.Dispose(disposing);
        }

        protected override void InitView()
        {
            base.InitView();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _editDocumentButton = FindViewById<ImageButton>(Resource.Id.editDocumentButton);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _totalPriceTextView = FindViewById<TextView>(Resource.Id.totalPriceTextView);
            _priceTextView = FindViewById<TextView>(Resource.Id.priceTextView);
            _discountConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.discountLayout);
            _totalDiscountTextView = FindViewById<TextView>(Resource.Id.totalDiscountTextView);
            _discountTextView = FindViewById<TextView>(Resource.Id.discountTextView);

            InitResources();
            SetupRecyclerView(_recyclerView);
        }

        protected override void CreateBindings(
            MvxFluentBindingDescriptionSet<IMvxAndroidView<TradeDocumentDetailsViewModel>, TradeDocumentDetailsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The title goes through StringToSpannableStringConverter with the document name span
            // as its parameter, so the view receives styled spannable text rather than a plain
            // string.
            bindingSet.Bind(_titleTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.Title)
                .WithConversion<StringToSpannableStringConverter>(new Java.Lang.Object[] { _documentNameSpan }); 
            
            bindingSet.Bind(_backButton)
                .To(vm => vm.CloseCommand);

            bindingSet.Bind(_editDocumentButton)
                .To(vm => vm.StartEditingCommand);
            
            bindingSet.Bind(_editDocumentButton)
                .For(v => v.BindVisible())
                .To(vm => vm.IsEditingEnabled);
            
            // Two item types share one adapter. TradeDocumentDetailsItemViewModel items use
            // trade_document_details_item and TradeDocumentInfoItemViewModel items use
            // trade_document_info_item, each with its own view holder.
            bindingSet.Bind(_recyclerView.BindMultiItems<RecyclerViewBindableAdapter, TradeDocumentDetailsItemViewModel, TradeDocumentDetailsItemViewHolder>( 
                    BindingContext, Resource.Layout.trade_document_details_item)
                .BindItem<TradeDocumentInfoItemViewModel, TradeDocumentInfoItemViewHolder>(Resource.Layout.trade_document_info_item))
                .For(v => v.ItemsSource)
                .To(vm => vm.ItemsCollection);
            
            bindingSet.Bind(_recyclerView)
                .For(v => v.ItemClick)
                .To(vm => vm.SelectItemCommand);

            // The label text comes from the localization key PriceWithPdv, given as a literal
            // rather than through nameof.
            bindingSet.Bind(_totalPriceTextView)
                .ToLocalizationId("PriceWithPdv");
            
            bindingSet.Bind(_priceTextView)
                .To(vm => vm.TotalPrice);
            
            bindingSet.Bind(_totalDiscountTextView)
                .ToLocalizationId(nameof(Strings.DiscountAmount));
            
            bindingSet.Bind(_discountTextView)
                .To(vm => vm.Discount);

            // The whole discount row is hidden when Discount is null or empty, so a document
            // without a discount shows only the total.
            bindingSet.Bind(_discountConstraintLayout)
                .For(v => v.BindHidden())
                .To(vm => vm.Discount)
                .WithConversion<NullOrEmptyConverter>();
            
            bindingSet.Bind(this)
                .For(v => v.PhoneCopiedInteraction)
                .To(vm => vm.PhoneCopiedInteraction)
                .OneWay();
        }

        private void SetupRecyclerView(MvxRecyclerView recyclerView)
        {
            var layoutManager = new DisabledItemsAnimationLinearLayoutManager(recyclerView.Context);
            recyclerView.SetLayoutManager(layoutManager);
        }
        
        private void InitResources()
        {
            // Uses font family @font/roboto_medium in bold, with the size read from a dimension
            // resource as a whole number; the two null colour arguments leave text and link
            // colours unchanged.
            _documentNameSpan = new TextAppearanceSpan("@font/roboto_medium", TypefaceStyle.Bold, Resource.Dimension.document_name_text_size.GetIntDimen(), null, null);
        }

        private void DisposePhoneCopiedInteractionSubscription()
        {
            _phoneCopiedInteractionSubscription?.Dispose();
            // Clearing the field makes a second call a no-op, since both the setter and Dispose
            // can reach this method.
            _phoneCopiedInteractionSubscription = null;
        }
    }
}
