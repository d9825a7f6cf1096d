/*
 * Runs the cart checkout page. Prepare receives the validated cart products, the total price and
 * the document types the user may create. The form then collects what the selected type needs:
 * client name and phone, shipping date, first-payment share and market store for an order; an
 * agent for an invoice; client details for a sale. Every input setter re-evaluates ConfirmCommand
 * through CanConfirm, and agent and store are chosen on separate pages whose results are written
 * back into private fields. ConfirmAsync creates the document through the matching manager, then
 * records it, empties the cart and closes the page.
 */
using System.Text.RegularExpressions;
using Acr.UserDialogs;
using Assistant.Common;
using Assistant.Data.Entities.Assortment.Goods.Product;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Entities.User;
using Assistant.Data.Enums.Catalog;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Mappers.Catalog;
using Assistant.Resources;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using Assistant.Facades;
using Assistant.Managers;
using Assistant.ViewModel.Documents.Agent;
using Assistant.ViewModel.Documents.ContextActions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RENRILIO.ViewModel.Abstract;
using Microsoft.AppCenter.Crashes;
using ExceptionExtensions = RENRILIO.Extensions.ExceptionExtensions;

namespace Assistant.ViewModel.Cart.Checkout
{
    public class CartCheckoutViewModel : PageViewModel<CartCheckoutEventArgs, bool>
    {
        private readonly ICartSyncFacade _cartSyncFacade;
        private readonly ISalesManager _salesManager;
        private readonly ITradeDocumentsSyncFacade _tradeDocumentsSyncFacade;
        private readonly IDialog _dialog;
        private readonly IOrdersManager _ordersManager;
        private readonly IInvoicesManager _invoicesManager;
        private readonly IUserContext _userContext;
        /// <summary>
        /// Matches only a complete number made of "+380" and exactly nine digits, 13 characters in
        /// all, e.g. "+380123456789". A partial number such as "+38012" does not match.
        /// </summary>
        private readonly Regex _fullNumberRegex;

        /// <summary>
        /// Maps the index chosen in the view to a document type. SelectedDocumentIndex is used as a
        /// key here, so it must be one of the keys supplied in Prepare, or the document-type
        /// properties and CanConfirm throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, DocumentType> _availableDocumentTypes;
        private IList<MutableProductEntity> _validatedProducts;

        private long? _selectedMarketStoreId;
        /// <summary>
        /// Stays 0 when the current user has no MarketId, and that value is what the store picker
        /// receives.
        /// </summary>
        private long _marketId;

        public CartCheckoutViewModel(IInvoicesManager invoicesManager,
                                     IOrdersManager ordersManager,
                                     ICartSyncFacade cartSyncFacade,
                                     ISalesManager salesManager,
                                     ITradeDocumentsSyncFacade tradeDocumentsSyncFacade,
                                     IUserContext userContext,
                                     IDialog dialog)
        {
            _invoicesManager = invoicesManager;
            _ordersManager = ordersManager;
            _tradeDocumentsSyncFacade = tradeDocumentsSyncFacade;
            _dialog = dialog;
            _cartSyncFacade = cartSyncFacade;
            _salesManager = salesManager;
            _userContext = userContext;
            _fullNumberRegex = new Regex(@"^\+380\d{9}$");

            // CanConfirm decides whether the confirm button is enabled. The setters below call
            // RaiseCanExecuteChanged so the button follows the form's state.
            ConfirmCommand = new SafeAsyncCommand(ConfirmAsync, CanConfirm);
            ChooseShipmentDateCommand = new SafeAsyncCommand(ChooseShipmentDateAsync);
            SelectAgentCommand = new SafeAsyncCommand(SelectAgentAsync);
            SelectMarketStoreCommand = new SafeAsyncCommand(SelectMarketStoreAsync);

            PaymentParts = new List<int>(AppHelper.GetPaymentParts());
            // Defaults to the first configured share. First throws if AppHelper returns no parts.
            FirstPaymentPart = PaymentParts.First();

            _fullNumberRegex = new Regex(@"^\+380\d{9}$");
        }
        
        #region Commands

        public SafeAsyncCommand ConfirmCommand { get; }

        public ISafeAsyncCommand ChooseShipmentDateCommand { get; }

        public ISafeAsyncCommand SelectAgentCommand { get; }

        public ISafeAsyncCommand SelectMarketStoreCommand { get; }

        #endregion

        #region Properties

        private string _clientName = null!;
        public string ClientName
        {
            get => _clientName;
            set
            {
                SetProperty(ref _clientName, value);
                ConfirmCommand.RaiseCanExecuteChanged();
            }
        }

        public string CountryCode => "+380";

        private string _clientPhone = null!;
        public string ClientPhone
        {
            get => _clientPhone;
            // When the stored phone is empty, the first non-empty input gets CountryCode
            // prepended, so typing "5" stores "+3805". Later values are accepted only up to 13
            // characters, the length of a full "+380" number. A longer value is not stored, but
            // PropertyChanged still fires, so the bound view can read back the kept text.
            set
            {
                if (_clientPhone!.IsEmpty() && value!.IsNotEmpty())
                {
                    _clientPhone = CountryCode + value;
                }
                else if (value!.Length <= 13)
                {
                    _clientPhone = value;
                }

                RaisePropertyChanged(nameof(ClientPhone));
                ConfirmCommand.RaiseCanExecuteChanged();
            }
        }

        private DateTimeOffset? _shippingDate;
        public DateTimeOffset? ShippingDate
        {
            get => _shippingDate;
            set
            {
                SetProperty(ref _shippingDate, value);
                ConfirmCommand.RaiseCanExecuteChanged();
            }
        }

        public string SelectedMarketStoreName { get; set; } = null!;

        public string TotalPrice { get; private set; } = null!;

        public Dictionary<int, string>? AvailableDocumentTypesStringPresentation { get; private set; }

        public IList<int> PaymentParts { get; }

        /// <summary>
        /// Set only by SelectAgentAsync. It is the invoice requirement in CanConfirm, and it
        /// decides whether agent details are written to the saved state.
        /// </summary>
        private long? _selectedAgentId = null;

        private int _selectedDocumentIndex;
        public int SelectedDocumentIndex
        {
            get => _selectedDocumentIndex;
            set
            {
                // Changing the document type changes which fields show and what CanConfirm
                // requires. The dependent flags and the command are refreshed only when the index
                // actually changes.
                if (SetProperty(ref _selectedDocumentIndex, value))
                {
                    RaisePropertyChanged(() => IsClientInfoVisible);
                    RaisePropertyChanged(() => IsKzkDocument);
                    RaisePropertyChanged(() => IsInvoiceDocument);

                    ConfirmCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private int _firstPaymentPart;
        public int FirstPaymentPart
        {
            get => _firstPaymentPart;
            set
            {
                // FirstPayment is derived from this value, e.g. 30 becomes "30 %".
                if (SetProperty(ref _firstPaymentPart, value))
                {
                    RaisePropertyChanged(() => FirstPayment);
                }
            }
        }

        public string FirstPayment => $"{FirstPaymentPart} %";

        public bool IsKzkDocument => _availableDocumentTypes![SelectedDocumentIndex] == DocumentType.Order;
        
        public bool IsInvoiceDocument => _availableDocumentTypes![SelectedDocumentIndex] == DocumentType.Invoice;

        /// <summary>
        /// Client name and phone are shown for sales and orders but not for invoices, which use the
        /// agent's details instead.
        /// </summary>
        public bool IsClientInfoVisible
            => _availableDocumentTypes![SelectedDocumentIndex] == DocumentType.Sale || IsKzkDocument;

        public string? OrganisationTitle
        {
            get => _organisationTitle;
            set => SetProperty(ref _organisationTitle, value);

        }

        public string? Edrpou
        {
            get => _edrpou;
            set => SetProperty(ref _edrpou, value);
        }

        public string? Ipn
        {
            get => _ipn;
            set => SetProperty(ref _ipn, value);
        }
        public string? PhoneNumber1
        {
            get => _phoneNumber1;
            set => SetProperty(ref _phoneNumber1, value);
        }
        public string? PhoneNumber2
        {
            get => _phoneNumber2;
            set => SetProperty(ref _phoneNumber2, value);
        }

        #endregion

        #region Override methods

        public override void Prepare(CartCheckoutEventArgs parameter)
        {
            TotalPrice = parameter.TotalPrice;
            _validatedProducts = parameter.ValidatedProducts;

            // Builds a second dictionary with the same keys that holds each type's description
            // text for the document-type picker.
            _availableDocumentTypes = parameter.AvailableDocumentTypes;
            AvailableDocumentTypesStringPresentation = new Dictionary<int, string>();
            foreach (var item in _availableDocumentTypes)
            {
                AvailableDocumentTypesStringPresentation.Add(item.Key, item.Value.GetDescription());
            }
        }

        /// <summary>
        /// Writes the form as strings into the bundle's string dictionary. Agent details are
        /// written only when an agent was chosen, and the shipping date only when one is set;
        /// ReloadFromBundle checks for exactly these optional keys.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data["TotalPrice"] = TotalPrice;
            bundle.Data["_selectedDocumentIndex"] = _selectedDocumentIndex.ToString();
            bundle.Data["_clientName"] = _clientName;
            bundle.Data["_clientPhone"] = _clientPhone;
            bundle.Data["_firstPaymentPart"] = _firstPaymentPart.ToString();

            if (_shippingDate is not null)
            {
                bundle.Data["_shippingDate"] = _shippingDate.ToString()!;
            }

            if (_selectedAgentId is not null)
            {
                bundle.Data["_selectedAgentId"] = _selectedAgentId.ToString()!;
                bundle.Data["_organisationTitle"] = _organisationTitle!;
                bundle.Data["_edrpou"] = _edrpou!;
                bundle.Data["_ipn"] = _ipn!;
                bundle.Data["_phoneNumber1"] = _phoneNumber1!;
                bundle.Data["_phoneNumber2"] = _phoneNumber2!;

            }
        }

        /// <summary>
        /// Writes the backing fields directly and bypasses the setters, so no PropertyChanged or
        /// CanExecuteChanged is raised here. Keys not checked with ContainsKey are read
        /// unconditionally, as SaveStateToBundle always writes them.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            TotalPrice = state.Data["TotalPrice"];
            _selectedDocumentIndex = int.Parse(state.Data["_selectedDocumentIndex"]);
            _clientName = state.Data["_clientName"];
            _clientPhone = state.Data["_clientPhone"];
            _firstPaymentPart = int.Parse(state.Data["_firstPaymentPart"]);

            if (state.Data.ContainsKey("_shippingDate"))
            {
                // Parses the text produced by DateTimeOffset.ToString in SaveStateToBundle.
                _shippingDate = DateTimeOffset.Parse(state.Data["_shippingDate"]);
            }

            if (state.Data.ContainsKey("_selectedAgentId"))
            {
                _selectedAgentId = long.Parse(state.Data["_selectedAgentId"]);
                _organisationTitle = state.Data["_organisationTitle"];
                _edrpou = state.Data["_edrpou"];
                _ipn = state.Data["_ipn"];
                _phoneNumber1 = state.Data["_phoneNumber1"];
                _phoneNumber2 = state.Data["_phoneNumber2"];
            }
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            var userEntity = await _userContext.GetCurrentUserAsync();
            
            // A user without a market leaves _marketId at its default of 0.
            if (userEntity.MarketId.HasValue)
            {
                _marketId = userEntity.MarketId.Value;
            }
        }

        #endregion

        #region Private methods

        private async Task ConfirmAsync()
        {
            // With no products there is nothing to sell, so the page closes without creating a
            // document, recording one or clearing the cart.
            if (_validatedProducts.IsEmpty())
            {
                await NavigationManager.CloseAsync(this);
                return;
            }

            var documentType = _availableDocumentTypes![SelectedDocumentIndex];
            // Each product becomes one sale item made of its product id, barcode and quantity.
            var saleItemEntities = GetSaleItemEntities(_validatedProducts);

            try
            {
                BaseTradeDocumentEntity documentEntity;
                switch (documentType)
                {
                    case DocumentType.Order:
                        // The null-forgiving reads of ShippingDate and _selectedMarketStoreId rely
                        // on CanConfirm requiring both for orders before the command can run.
                        documentEntity = await _ordersManager.CreateOrderAsync(
                            ClientName.Trim(),
                            ClientPhone?.ToTrimmedPhoneNumber(),
                            ShippingDate!.Value.Date,
                            FirstPaymentPart,
                            _selectedMarketStoreId!.Value,
                            saleItemEntities);
                        break;
                    case DocumentType.Invoice:
                        // An invoice needs only the agent and the items; CanConfirm guarantees the
                        // agent id is set.
                        documentEntity = await _invoicesManager.CreateInvoiceAsync(
                            _selectedAgentId!.Value, saleItemEntities);
                        break;
                    default:
                        if (documentType == DocumentType.Sale)
                        {
                            documentEntity = await _salesManager.CreateSaleDocumentAsync(
                                ClientName.Trim(),
                                ClientPhone?.ToTrimmedPhoneNumber(),
                                saleItemEntities);
                        }
                        else
                        {
                            // Only order, invoice and sale documents can be created here. Any
                            // other type lands in the general catch below and is reported as a
                            // failed create.
                            throw new NotSupportedException();
                        }
                        break;
                }

                await OnDocumentCreated(documentEntity, documentType);
            }
            catch (DocumentFailedToPostException docFailedToPostException)
            {
                // The document was created but could not be posted. The user sees the post-failure
                // page with its name, and the document is then still recorded and the cart
                // cleared, as for a success.
                await NavigationManager.NavigateAsync<DocumentFailedToPostViewModel, (string, DocumentFailedOperation)>(
                    (docFailedToPostException.DocumentEntity.Name ?? string.Empty, DocumentFailedOperation.Post));

                await OnDocumentCreated(docFailedToPostException.DocumentEntity, documentType);
            }
            catch (UserAccessDeniedException ex)
            {
                // Access-denied errors are handled by the extension, which is given the navigation
                // manager and this page.
                await ex.HandleAndNavigateAsync(NavigationManager, this);
            }
            catch (Exception ex)
            {
                // For any other failure, the create-failure page shows the type's description in
                // place of a document name. The page then closes without recording a document or
                // clearing the cart.
                ex.Handle();
                await NavigationManager.NavigateAsync<DocumentFailedToPostViewModel, (string, DocumentFailedOperation)>(
                    (documentType.GetDescription(), DocumentFailedOperation.Create));

                await NavigationManager.CloseAsync(this);
            }
        }

        private bool CanConfirm()
        {
            // The phone is optional. A blank phone needs only a non-blank name; otherwise the
            // phone must match the full-number pattern and the name must be non-blank. For
            // example, "+38050" with a name fails until all nine digits are entered.
            var hasClientInfo = string.IsNullOrWhiteSpace(ClientPhone) ? 
                !string.IsNullOrWhiteSpace(ClientName) : 
                _fullNumberRegex.IsMatch(ClientPhone) && !string.IsNullOrWhiteSpace(ClientName);

            var documentType = _availableDocumentTypes![SelectedDocumentIndex];
            // An order needs client info, a shipping date and a store; an invoice needs an agent;
            // a sale needs client info. Any other type can never be confirmed.
            return documentType switch
                   {
                       DocumentType.Order => hasClientInfo && 
                            ShippingDate.HasValue && 
                            _selectedMarketStoreId.HasValue,
                       DocumentType.Invoice => _selectedAgentId.HasValue,
                       DocumentType.Sale => hasClientInfo,
                       _ => false
                   };
        }

        private async Task ChooseShipmentDateAsync()
        {
            // The earliest date the user can pick is now. The picker opens on the current shipping
            // date, or on today if none is set.
            var config = new DatePromptConfig
            {
                MinimumDate = DateTime.Now,
                SelectedDate = ShippingDate?.DateTime ?? DateTime.Now,
                iOSPickerStyle = iOSPickerStyle.Inline,
                OkText = Strings.OkTitle,
                CancelText = Strings.CancelText,
            };

            var result = await _dialog.DatePromptAsync(config);
            // Only an OK result writes the date back, and the ShippingDate setter then
            // re-evaluates the confirm command.
            if (result.Ok)
            {
                ShippingDate = result.SelectedDate;
            }
        }

        private static IList<SaleItemBaseEntity> GetSaleItemEntities(IEnumerable<MutableProductEntity> products)
        {
            return products
                   .Select(mutableProductEntity => new SaleItemBaseEntity(
                               mutableProductEntity.ProductId!,
                               mutableProductEntity.BarCode,
                               mutableProductEntity.Quantity))
                   .ToList();
        }

        /// <summary>
        /// Maps the created document to a list item for its type, inserts it through the
        /// trade-documents sync facade, empties the cart, and closes with true. Closing comes last,
        /// so the caller gets its result only after the cart is cleared.
        /// </summary>
        private async Task OnDocumentCreated(BaseTradeDocumentEntity documentEntity, DocumentType documentType)
        {
            var documentItemEntity = DocumentItemMapper.Map(documentEntity, documentType);
            _tradeDocumentsSyncFacade.Insert(documentItemEntity);
            await _cartSyncFacade.RemoveAllItemsAsync();
            await NavigationManager.CloseAsync(this, true);
        }




        #endregion

        private async Task SelectAgentAsync()
        {
            // Passes -1 when no agent is selected yet, otherwise the current agent id, with an
            // empty area id.
            var agentEntity = await NavigationManager.NavigateAsync<SelectAgentViewModel, (long id, string areaId), AgentEntity>(
                (_selectedAgentId ?? -1, string.Empty));

            // A null result, such as a dismissed picker, keeps the previous agent and its details.
            if (agentEntity is not null)
            {
                _selectedAgentId = agentEntity.PotamusAgentId;
                OrganisationTitle = agentEntity.Title;
                Edrpou = agentEntity.Edrpou;
                Ipn = agentEntity.Inn;
                // Shows the agent's first and second phones, read through GetPhone with indexes 0
                // and 1.
                PhoneNumber1 = agentEntity.GetPhone(0);
                PhoneNumber2 = agentEntity.GetPhone(1);
            }

            // Runs whether or not an agent was picked.
            ConfirmCommand.RaiseCanExecuteChanged();
        }
        private string? _organisationTitle;
        private string? _edrpou;
        private string? _ipn;
        private string? _phoneNumber1;
        private string? _phoneNumber2;

        private async Task SelectMarketStoreAsync()
        {
            // Passes the user's market and the current store, so the picker can load that market's
            // stores and mark the selected one.
            var storeEntity = await NavigationManager.NavigateAsync<SelectMarketStoreViewModel, (long? marketId, long? storeId), MarketStoreEntity>(
                (_marketId, _selectedMarketStoreId));

            if (storeEntity is null)
                return;

            _selectedMarketStoreId = storeEntity.Id;
            SelectedMarketStoreName = storeEntity.ToString();
            // SelectedMarketStoreName is an auto-property with no notification of its own, so the
            // change is raised here by hand.
            RaisePropertyChanged(nameof(SelectedMarketStoreName));
            RaisePropertyChanged(nameof(CanConfirm));
            ConfirmCommand.RaiseCanExecuteChanged();
        }
    }
}
