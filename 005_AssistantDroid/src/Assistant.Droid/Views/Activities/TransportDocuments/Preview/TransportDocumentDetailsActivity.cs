/*
 * Shows a read-only transport document in portrait: a header with a styled title, a list of mixed
 * info rows, and price and discount totals, all bound to TransportDocumentDetailsViewModel.
 * InitView builds the title span and finds the views before CreateBindings uses them. The more
 * button only toggles the menu in the view model. Requests to open the menu arrive through an
 * MvxInteraction bound from ContextActionsAwareViewModel, which this activity subscribes to weakly
 * and answers with a PopupMenu. A chosen entry goes back as ContextMenuItemSelectedArgs through
 * MenuItemSelectedCommand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Assistant.Data.Entities.Documents;
using Assistant.Droid.Adapters;
using Assistant.Droid.Decorators;
using Assistant.Droid.LayoutManagers;
using Assistant.Droid.ViewHolders.TransportDocuments.Creating;
using Assistant.Droid.ViewHolders.TransportDocuments.Details;
using Assistant.Droid.Views.Activities.Abstract;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.TransportDocuments.Creating.Items;
using Assistant.ViewModel.TransportDocuments.Preview;
using Assistant.ViewModel.TransportDocuments.Preview.Items;
using RENRILIO.UI.Platforms.Droid.Converters;
using RENRILIO.UI.Platforms.Droid.Extensions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Object = Java.Lang.Object;

namespace Assistant.Droid.Views.Activities.TransportDocuments.Preview
{
    [Activity(Label = nameof(TransportDocumentDetailsActivity), ScreenOrientation = ScreenOrientation.Portrait)]
    public class TransportDocumentDetailsActivity : AssistantBaseActivity<TransportDocumentDetailsViewModel>
    {
        /// <summary>
        /// Token returned by WeakSubscribe for the current interaction. Disposing it stops
        /// OpenContextMenu from being called for that interaction.
        /// </summary>
        private IDisposable _openMenuInteractionSubscription;

        private MvxInteraction<OpenDocumentsContextMenuInteractionArgs<IDocumentItemEntity<ActionType>, ActionType>> _openContextMenuInteraction;

        /// <summary>
        /// Bold roboto_medium appearance sized by document_name_text_size, handed to
        /// StringToSpannableStringConverter as its parameter when Title is formatted.
        /// </summary>
        private TextAppearanceSpan _documentNameSpan;

        private ImageButton _backButton;
        private ImageButton _moreButton;
        private TextView _titleTextView;
        private MvxRecyclerView _recyclerView;
        private TextView _totalPriceTextView;
        private TextView _priceTextView;
        private TextView _totalDiscountTextView;
        private TextView _discountTextView;

        public TransportDocumentDetailsActivity() : base(Resource.Layout.activity_document_details) { }

        /// <summary>
        /// Set by the binding to the view model's interaction. Each assignment first drops the
        /// subscription to any earlier interaction, so only the newest one opens menus, then
        /// subscribes OpenContextMenu to the new value.
        /// </summary>
        public MvxInteraction<OpenDocumentsContextMenuInteractionArgs<IDocumentItemEntity<ActionType>, ActionType>> OpenContextMenuInteraction
        {
            get => _openContextMenuInteraction;
            set
            {
                if (_openContextMenuInteraction != null)
                {
                    DisposeOpenContextMenuInteractionSubscription();
                }

                _openContextMenuInteraction = value;
                _openMenuInteractionSubscription = value.WeakSubscribe(OpenContextMenu);
            }
        }
        
        /// <summary>
        /// Filled by binding from ContextActionsAwareViewModel. It stays null if that binding never
        /// resolves, and OnMenuItemClick tolerates that.
        /// </summary>
        public ICommand MenuItemSelectedCommand { get; set; }

        protected override void OnDestroy()
        {
            // Done before the base teardown so no later interaction request reaches
            // OpenContextMenu on a destroyed activity.
            DisposeOpenContextMenuInteractionSubscription();
            base.OnDestroy();
        }
        
        protected override void InitView()
        {
            base.InitView();

            // Must run before CreateBindings, which passes _documentNameSpan to the title
            // converter.
            InitResources();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _moreButton = FindViewById<ImageButton>(Resource.Id.moreImageButton);
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

            _totalPriceTextView = FindViewById<TextView>(Resource.Id.totalSumTextView);
            _priceTextView = FindViewById<TextView>(Resource.Id.amountTextView);
            _totalDiscountTextView = FindViewById<TextView>(Resource.Id.totalDiscountTextView);
            _discountTextView = FindViewById<TextView>(Resource.Id.discountTextView);

            SetupRecyclerView();
        }

        protected override void CreateBindings(
            MvxFluentBindingDescriptionSet<IMvxAndroidView<TransportDocumentDetailsViewModel>, TransportDocumentDetailsViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The title uses the formatted-text target so the converter's spannable output keeps
            // its styling instead of becoming plain text.
            bindingSet.Bind(_titleTextView)
                .For(v => v.BindTextFormatted())
                .To(vm => vm.Title)
                .WithConversion<StringToSpannableStringConverter>(new Object[] { _documentNameSpan });
            
            bindingSet.Bind(_backButton).To(vm => vm.CloseCommand);

            // There are seven row types, and each item's view model type selects the layout and
            // view holder listed beside it. For example, a PaymentInfoItemViewModel item inflates
            // item_payment_info with PaymentTypeViewHolder.
            bindingSet.Bind(_recyclerView
                    .BindMultiItems<ExpandableViewsBindableAdapter, TransportDocumentInfoItemViewModel, TransportDocumentInfoItemViewHolder>(
                        BindingContext, Resource.Layout.item_transport_document_info)
                    .BindItem<CustomerInfoItemViewModel, CustomerInfoViewHolder>(
                        Resource.Layout.item_customer_info)
                    .BindItem<DeliveryDocumentsCarouselItemViewModel, DeliveryDocumentsCarouselViewHolder>(
                        Resource.Layout.item_delivery_documents_carousel)
                    .BindItem<DeliveryInfoItemViewModel, DeliveryInfoViewHolder>(
                        Resource.Layout.item_delivery_info)
                    .BindItem<ServiceDocumentsCarouselItemViewModel, ServicesCarouselViewHolder>(
                        Resource.Layout.item_services_carousel)
                    .BindItem<PaymentInfoItemViewModel, PaymentTypeViewHolder>(
                        Resource.Layout.item_payment_info)
                    .BindItem<WdcSectionItemViewModel, WdcSectionViewHolder>(
                        Resource.Layout.section_item_wdc))
                .For(v => v.ItemsSource).To(vm => vm.Items);

            bindingSet.Bind(_totalPriceTextView).ToLocalizationId("PriceWithPdv");
            bindingSet.Bind(_priceTextView).To(vm => vm.PriceNdsStringPresentation);

            bindingSet.Bind(_totalDiscountTextView).ToLocalizationId("DiscountAmount");
            // The label and the value share HasDiscount, so both are hidden together when there is
            // no discount.
            bindingSet.Bind(_totalDiscountTextView).For(v => v.BindVisible()).To(vm => vm.HasDiscount);
            bindingSet.Bind(_discountTextView).To(vm => vm.DiscountStringPresentation);
            bindingSet.Bind(_discountTextView).For(v => v.BindVisible()).To(vm => vm.HasDiscount);
            
            bindingSet.Bind(this).For(v => v.MenuItemSelectedCommand)
                .To(vm => vm.ContextActionsAwareViewModel.MenuItemSelectedCommand);

            // The popup itself is opened by OpenContextMenu when the interaction bound below
            // fires, not by this command.
            bindingSet.Bind(_moreButton).To(vm => vm.ToggleMenuCommand);
            bindingSet.Bind(this).For(v => v.OpenContextMenuInteraction)
                .To(vm => vm.ContextActionsAwareViewModel.OpenContextMenuInteraction);
        }

        private void InitResources()
        {
            _documentNameSpan =
                new TextAppearanceSpan("@font/roboto_medium", TypefaceStyle.Bold,
                    Resource.Dimension.document_name_text_size.GetIntDimen(), null, null);
        }

        private void SetupRecyclerView()
        {
            var itemAnimator = new DisabledItemsAnimationLinearLayoutManager(_recyclerView.Context);
            _recyclerView.SetLayoutManager(itemAnimator);

            var verticalMargin = Resource.Dimension.document_preview_spacing.GetIntDimen();
            RecyclerItemDecoration itemDecoration = new RecyclerItemDecoration(0, 0, 0, verticalMargin);
            _recyclerView.AddItemDecoration(itemDecoration);
        }

        private void OpenContextMenu(object sender,
            MvxValueEventArgs<OpenDocumentsContextMenuInteractionArgs<IDocumentItemEntity<ActionType>, ActionType>> eventArgs)
        {
            var contextActions = eventArgs.Value.ContextActions;
            
            var index = eventArgs.Value.SelectedIndex;
            
            // A new popup anchored to the more button is built on every request, so each menu
            // lists only the actions sent with that request.
            PopupMenu popupMenu = new PopupMenu(Application.Context, _moreButton);
            var menu = popupMenu.Menu;

            // Each item id is the action's position in contextActions, and the handler captures
            // this same list, so an id maps straight back to its action. With three actions,
            // picking the second gives ItemId 1 and contextActions[1].
            popupMenu.MenuItemClick += (s, e) => { OnMenuItemClick(e.Item, contextActions); };

            for (int i = 0; i < contextActions.Count; i++)
            {
                var contextAction = contextActions[i];

                // Disabled actions are still listed, but greyed out and not selectable.
                menu.Add(0, i, 0, contextAction.Title).SetEnabled(contextAction.IsEnabled);
            }

            popupMenu.Show();
        }

        private void OnMenuItemClick(IMenuItem menuItem,
            IReadOnlyList<ContextActionItemViewModel<IDocumentItemEntity<ActionType>, ActionType>> contextActions)
        {
            // Guards against a click event that carries no item.
            if (menuItem == null)
            {
                return;
            }

            int id = menuItem.ItemId;

            var contextAction = contextActions[id];
            ContextMenuItemSelectedArgs<IDocumentItemEntity<ActionType>, ActionType> contextMenuItemSelectedArgs =
                new ContextMenuItemSelectedArgs<IDocumentItemEntity<ActionType>, ActionType>(contextAction.Entity,
                    contextAction.Type);
            
            // With no bound command, the selection is dropped silently.
            MenuItemSelectedCommand?.Execute(contextMenuItemSelectedArgs);
        }

        private void DisposeOpenContextMenuInteractionSubscription()
        {
            // Clearing the field lets the setter skip disposal when the next interaction is
            // assigned.
            _openContextMenuInteraction = null;
            _openMenuInteractionSubscription?.Dispose();
        }
    }
}
