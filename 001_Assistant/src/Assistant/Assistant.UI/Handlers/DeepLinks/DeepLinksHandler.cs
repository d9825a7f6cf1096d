/*
 * Turns an incoming deep-link URL into in-app navigation and opens the URL in the system browser
 * when it can't be handled. HandleAsync parses the URL with a regex into a nested
 * NavigationParameters object, which holds the domain, page and query pairs and the redirection
 * type chosen from the domain. The matching Navigate method then checks the parameters it needs,
 * switches to a root tab through ChangeTabAsync and pushes a detail view model. Before navigating,
 * the handler writes settings into the factory's shared AdditionalParameters, such as the start
 * type and a preset online-order category.
 */
using Assistant.Common;
using Assistant.Data.Enums;
using Assistant.Data.Enums.Catalog;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Data.Entities.Documents.Online;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.Data.Domain;
using Assistant.EventArgs;
using Assistant.EventArgs.DeepLinks;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.Messages;
using Assistant.NavigationArgs;
using Assistant.ViewModel;
using Assistant.ViewModel.Crm.ClientForm.Search;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.ViewModel.Documents.Preview;
using Assistant.ViewModel.OnlineOrders.Preview;
using Assistant.ViewModel.PriceTags.Preview;
using Assistant.ViewModel.Product.Details;
using Assistant.ViewModel.TransportDocuments.Preview;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.Messengers;
using MvvmCross.ViewModels;
using Assistant.ViewModel.Crm.ClientForm;
using System.Text.RegularExpressions;
using Browser = Microsoft.Maui.ApplicationModel.Browser;
using Assistant.Data.Application.Tabs;

namespace Assistant.Handlers.DeepLinks;

public class DeepLinksHandler : IDeepLinksHandler
{
    #region Fields

    private readonly INavigationManager _navigationManager;
    /// <summary>
    /// Supplies the list of root tabs that ChangeTabAsync and NavigateToTotpAsync search by kind.
    /// Also holds AdditionalParameters, the shared settings this handler writes before it
    /// navigates.
    /// </summary>
    private readonly IApplicationElementsFactory _applicationElementsFactory;
    private readonly IMessenger _messenger;

    #endregion

    #region Constructor

    public DeepLinksHandler(INavigationManager navigationManager, IApplicationElementsFactory applicationElementsFactory, IMessenger messenger)
    {
        _navigationManager = navigationManager;
        _applicationElementsFactory = applicationElementsFactory;
        _messenger = messenger;
    }

    #endregion

    #region Verbose methods

    /// <summary>
    /// Passes null custom args, so a customers link sent through this overload needs a phone query
    /// parameter to succeed.
    /// </summary>
    public Task<bool> HandleAsync(string url, bool shouldClearStack = true) =>
        HandleAsync(url, customArgs: null, shouldClearStack);

    /// <summary>
    /// Returns true only when an in-app navigation happened. An empty URL, a missing or unparsable
    /// parameter, an absent tab or a browser fallback gives false.
    /// </summary>
    public async Task<bool> HandleAsync(string url, DeepLinksCustomArgs customArgs, bool shouldClearStack = true)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return false;
            }

            var parameters = ExtractRedirectionNavigationParameters(url);
            // Set before dispatch so the screens that open can read the start type. The TOTP path
            // replaces it with Push.
            _applicationElementsFactory.AdditionalParameters.ApplicationStartType = ApplicationStartType.DeepLink;
                
            // Home goes to the Scan tab. An Unknown type, from an unrecognised domain that is not
            // the bare home URL, falls to the default arm and opens the browser.
            var success = parameters.RedirectionType switch
            {
                DeepLinkRedirectionType.Home => await ChangeTabAsync(RootTab.Scan, shouldClearStack),
                DeepLinkRedirectionType.OnlineOrders => await NavigateToOnlineOrdersAsync(parameters, shouldClearStack),
                DeepLinkRedirectionType.Goods => await NavigateToProductAsync(parameters, shouldClearStack),
                DeepLinkRedirectionType.Totp => await NavigateToTotpAsync(shouldClearStack),
                DeepLinkRedirectionType.Sales => await NavigateToTradeDocumentsAsync(parameters, DocumentType.Sale, shouldClearStack),
                DeepLinkRedirectionType.Orders => await NavigateToTradeDocumentsAsync(parameters, DocumentType.Order, shouldClearStack),
                DeepLinkRedirectionType.Invoices => await NavigateToTradeDocumentsAsync(parameters, DocumentType.Invoice, shouldClearStack),
                DeepLinkRedirectionType.PriceLabels => await NavigateToPriceLabelsAsync(parameters, shouldClearStack),
                DeepLinkRedirectionType.Customers => await NavigateToClientFormAsync(parameters, customArgs, shouldClearStack),
                DeepLinkRedirectionType.Services => await NavigateToServicesAsync(parameters, shouldClearStack),
                _ => await NavigateToWebViewAsync(url)
            };
                
            return success;
        }
        catch
        {   
            // Any exception during parsing or navigation sends the raw URL to the browser instead
            // of failing the caller.
            return await NavigateToWebViewAsync(url);
        }
    }

    private NavigationParameters ExtractRedirectionNavigationParameters(string url)
    {
        // The regex is built on each call from the shared pattern. Its named groups DomainMatch,
        // PageMatch and QueryStringMatch feed NavigationParameters.
        var regex = new Regex(DeepLinksConstants.Regex.GetDeepLinkRegexPattern());
        var match = regex.Match(url);

        // The host literal is used only to recognise the bare home link in
        // CalculateRedirectionType.
        return new NavigationParameters(match, "assistant.example", url);
    }

    private async Task<bool> NavigateToProductAsync(NavigationParameters parameters, bool shouldClearStack)
    {
        // A product link without a vendorCode parameter does nothing and reports false.
        if (!parameters.Parameters.TryGetValue("vendorCode", out var vendorCode))
        {
            return false;
        }

        // The tab change result is not checked, so the product page is pushed and true is returned
        // even when the Scan tab is absent.
        await ChangeTabAsync(RootTab.Scan, shouldClearStack);
        await _navigationManager.NavigateAsync<ProductDetailsRootViewModel, string>(vendorCode);
        return true;
    }

    private async Task<bool> NavigateToOnlineOrdersAsync(NavigationParameters parameters, bool shouldClearStack)
    {
        switch (parameters.Page)
        {
            case "listings":
            {
                // The status must parse as an int and be a defined OnlineOrderCategory value;
                // otherwise no category is preset. For example, status=abc or an undefined number
                // still opens the tab, just without a preset category.
                if (parameters.Parameters.ContainsKey("status") &&
                    int.TryParse(parameters.Parameters["status"], out var deepLinkStatus) &&
                    Enum.IsDefined(typeof(OnlineOrderCategory), deepLinkStatus))
                {
                    var filteredStatus = (OnlineOrderCategory)deepLinkStatus;
                    // Stored on the shared factory parameters rather than passed as a navigation
                    // argument, so the online orders screen has to read it from there.
                    _applicationElementsFactory.AdditionalParameters.PredefinedOnlineOrderCategory = filteredStatus;
                }

                return await ChangeTabAsync(RootTab.OnlineOrders, shouldClearStack);
            }
                
            case "details":
            {
                // For example, id=12345 parses to documentId 12345, while a missing id or id=x12
                // returns false before any tab change.
                if (!parameters.Parameters.TryGetValue("id", out var deepLinkId) ||
                    !long.TryParse(deepLinkId, out var documentId))
                {
                    return false;
                }

                await ChangeTabAsync(RootTab.OnlineOrders, shouldClearStack);

                var navigationArgs = new DocumentDetailsNavigationArgs<OnlineOrderItemEntity, OnlineOrderRequestQuickActions>(documentId, DocumentType.OnlineOrder);
                // Uses the overload that also names a result type, OnlineOrderDetailsEntity,
                // unlike the trade and price-label detail pages.
                await _navigationManager.NavigateAsync<OnlineOrderDocumentDetailsViewModel, DocumentDetailsNavigationArgs<OnlineOrderItemEntity, OnlineOrderRequestQuickActions>, OnlineOrderDetailsEntity>(navigationArgs);

                return true;
            }

            default:
            {
                // Any other page value, including an empty one, just opens the online orders tab.
                return await ChangeTabAsync(RootTab.OnlineOrders, shouldClearStack);
            }
        }
    }

    private async Task<bool> NavigateToTotpAsync(bool shouldClearStack)
    {
        // Check if the TOTP tab exists.
        var totpTab = _applicationElementsFactory
            .GetRootTabElements()
            .FirstOrDefault(item => item.Kind == RootTab.Totp);
            
        // Replaces the DeepLink start type that HandleAsync set, so TOTP links are marked the same
        // as push launches.
        _applicationElementsFactory.AdditionalParameters.ApplicationStartType = ApplicationStartType.Push;
            
        if (totpTab is not null)
        {
            return await ChangeTabAsync(RootTab.Totp, shouldClearStack);
        }

        // If TOTP tab doesn't exist, open it manually.
        await ChangeTabAsync(RootTab.More, shouldClearStack);
        // bool.ToString gives "True", so the bundle carries
        // ShouldOverridePresentationAttribute=True for the pushed TOTP page.
        var presentationBundle = new MvxBundle(new Dictionary<string, string> { ["ShouldOverridePresentationAttribute"] = true.ToString() });
        await _navigationManager.NavigateAsync<TOtpViewModel>(presentationBundle);
        // Reports true even if the More tab was missing, because the TOtpViewModel push runs
        // regardless.
        return true;
    }

    /// <summary>
    /// Sales, orders and invoices share this path, and only the DocumentType passed in from
    /// HandleAsync tells them apart.
    /// </summary>
    private async Task<bool> NavigateToTradeDocumentsAsync(NavigationParameters parameters, DocumentType documentType, bool shouldClearStack)
    {
        if (!parameters.Parameters.TryGetValue("id", out var deepLinkId) ||
            !long.TryParse(deepLinkId, out var documentId))
        {
            return false;
        }
            
        await ChangeTabAsync(RootTab.Documents, shouldClearStack);
            
        var navigationArgs = new DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentId, documentType);
        await _navigationManager.NavigateAsync<TradeDocumentDetailsViewModel, DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>(navigationArgs);
            
        return true;
    }

    private async Task<bool> NavigateToPriceLabelsAsync(NavigationParameters parameters, bool shouldClearStack)
    {
        if (!parameters.Parameters.TryGetValue("id", out var deepLinkId) ||
            !long.TryParse(deepLinkId, out var documentId))
        {
            return false;
        }
            
        // Price labels open on top of the More tab, not the Documents tab.
        await ChangeTabAsync(RootTab.More, shouldClearStack);
            
        var navigationArgs = new DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentId, DocumentType.PriceLabel);
        await _navigationManager.NavigateAsync<PriceTagsHistoryDetailsViewModel, DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>(navigationArgs);
            
        return true;
    }

    private async Task<bool> NavigateToClientFormAsync(NavigationParameters parameters, DeepLinksCustomArgs customArgs, bool shouldClearStack)
    {
        // Supplied custom args take priority over the URL. This branch opens the client info page
        // without a tab change and ignores shouldClearStack.
        if (customArgs is not null)
        {
            // The client form opens on the page given by ClientFormNavigationPage.EcusInfo,
            // converted to its integer index.
            var args = new ClientFormEventArgs
            {
                InitialIndex = (int)ClientFormNavigationPage.EcusInfo,
                Customer = customArgs.Customer
            };
            await _navigationManager.NavigateAsync<ClientInfoRootViewModel, ClientFormEventArgs>(args);
        }
        else
        {
            if (!parameters.Parameters.TryGetValue("phone", out var deepLinkPhone))
            {
                return false;
            }
            
            await ChangeTabAsync(RootTab.More, shouldClearStack);
            
            // The phone value is passed as it appears in the query string, without decoding, to
            // search for the client.
            var args = new FindClientFormEventArgs(null, deepLinkPhone);
            await _navigationManager.NavigateAsync<FindClientFormViewModel, FindClientFormEventArgs, bool>(args);
        }

        return true;
    }

    private async Task<bool> NavigateToServicesAsync(NavigationParameters parameters, bool shouldClearStack)
    {
        if (!parameters.Parameters.TryGetValue("id", out var deepLinkId) ||
            !long.TryParse(deepLinkId, out var documentId))
        {
            return false;
        }
            
        await ChangeTabAsync(RootTab.More, shouldClearStack);
            
        // Links from the services domain open as Transport documents in the transport details
        // view.
        var navigationArgs = new DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>(documentId, DocumentType.Transport);
        await _navigationManager.NavigateAsync<TransportDocumentDetailsViewModel, DocumentDetailsNavigationArgs<DocumentItemEntity<ActionType>, ActionType>>(navigationArgs);
            
        return true;
    }

    private async Task<bool> NavigateToWebViewAsync(string url)
    {
        // The browser task is discarded, not awaited, and the method returns false at once. This
        // marks the link as not handled in-app.
        _ = Browser.OpenAsync(url, new Microsoft.Maui.ApplicationModel.BrowserLaunchOptions
        {
            Flags = Microsoft.Maui.ApplicationModel.BrowserLaunchFlags.PresentAsFormSheet,
            LaunchMode = Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred
        });
        return false;
    }

    private async Task<bool> ChangeTabAsync(RootTab rootTab, bool shouldClearStack, Action completionAction = null)
    {
        // Looks up the tab by kind because the tab set can vary. Navigation uses the element's
        // Index, not the enum value.
        var rootTabElement = _applicationElementsFactory
            .GetRootTabElements()
            .FirstOrDefault(item => item.Kind == rootTab);

        if (rootTabElement is null)
        {
            // A tab that isn't present stops only this change. Callers that ignore the result
            // still push their page.
            return false;
        }
        
        if (shouldClearStack)
        {
            // Need await to let finish VM creation lifecycle on navigation. 
            await _navigationManager.NavigateWithClearStackAsync<TabsRootViewModel, RootViewModelLoadedParameter>(new RootViewModelLoadedParameter(rootTabElement.Index, completionAction));
            // Fixed pauses (1000 ms here after rebuilding the root, 300 ms after a tab-change
            // message) delay returning. Any page the caller pushes next opens only after them.
            await Task.Delay(1000);
        }
        else
        {
            // Without clearing, the current stack stays and the selected tab is switched by a
            // messenger message; completionAction is not used on this path.
            _messenger.Publish(new ChangeSelectedTabMessage(this, rootTab, null));
            await Task.Delay(300);
        }
        
        return true;
    }

    #endregion

    #region Nested

    /// <summary>
    /// Holds the parsed parts of one deep link. The redirection type is fixed when it is
    /// constructed.
    /// </summary>
    private class NavigationParameters
    {
        #region Const

        /// <summary>
        /// Domain strings are matched exactly and case-sensitively by the switch in
        /// CalculateRedirectionType.
        /// </summary>
        private const string OnlineOrdersDomain = "online.orders";
        private const string TotpDomain = "t.otp";
        private const string SalesDomain = "sales";
        private const string OrdersDomain = "orders";
        private const string InvoicesDomain = "invoices";
        private const string PriceLabelsDomain = "price.labels";
        private const string ServicesDomain = "services";
        private const string GoodsDomain = "goods";
        private const string CustomersDomain = "customers";

        #endregion

        #region Public properties

        public string Domain { get; }
        public string Page { get; }
        public string Query { get; }
        public Dictionary<string, string> Parameters { get; }
        public DeepLinkRedirectionType RedirectionType { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The order of assignment matters. GetParameters reads Query and CalculateRedirectionType
        /// reads Domain, so both must be set first. A group that didn't match gives an empty value
        /// and leads to the default redirection arm.
        /// </summary>
        public NavigationParameters(Match match, string host, string url)
        {
            Domain = match.Groups["DomainMatch"]?.Value;
            Page = match.Groups["PageMatch"]?.Value;
            Query = match.Groups["QueryStringMatch"]?.Value;
            
            Parameters = GetParameters();
            RedirectionType = CalculateRedirectionType(host, url);
        }

        private Dictionary<string, string> GetParameters()
        {
            if (string.IsNullOrWhiteSpace(Query))
            {
                return new Dictionary<string, string>();
            }
            
            // Each match is a key=value pair at the start or after '&'. For example,
            // "id=42&status=3" yields id→42 and status→3, and a bare "flag" with no '=' is
            // skipped.
            var matches = Regex.Matches(Query, "(?:&|^)([^&]+)=([^&]+)");

            var parameters = new Dictionary<string, string>();
            
            foreach (Match match in matches)
            {
                var key = match.Groups[1].Value;
                var value = match.Groups[2].Value;
                // Assigning through the indexer means a repeated key keeps its last value, for
                // example "id=1&id=2" gives id→2.
                parameters[key] = value;
            }

            return parameters;
        }

        private DeepLinkRedirectionType CalculateRedirectionType(string host, string url)
        {
            return Domain switch
            {
                OnlineOrdersDomain => DeepLinkRedirectionType.OnlineOrders,
                TotpDomain => DeepLinkRedirectionType.Totp,
                SalesDomain => DeepLinkRedirectionType.Sales,
                OrdersDomain => DeepLinkRedirectionType.Orders,
                InvoicesDomain => DeepLinkRedirectionType.Invoices,
                PriceLabelsDomain => DeepLinkRedirectionType.PriceLabels,
                ServicesDomain => DeepLinkRedirectionType.Services,
                GoodsDomain => DeepLinkRedirectionType.Goods,
                CustomersDomain => DeepLinkRedirectionType.Customers,
                // Check that is a link to Home page.
                _ => url.TrimEnd('/').Equals($"{DeepLinksConstants.DeepLinkScheme}://{host}")
                    ? DeepLinkRedirectionType.Home
                    : DeepLinkRedirectionType.Unknown
            };
        }

        #endregion
    }

    #endregion
}
