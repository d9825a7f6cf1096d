/*
 * Wires the application's dependency graph into the container inherited from BaseCompositionRoot.
 * Each override fills one category: services, managers, repositories, factories, facades and other
 * dependencies. Every registration shown is a singleton that maps one interface to one
 * implementation. The exceptions are ILoginManager, which forwards to another registration, and
 * the localization facade, which is built as soon as it is registered. The repository, factory and
 * facade overrides call their base method first, so these registrations add to what the base class
 * registers. The service, manager and dependency overrides do not call their base method.
 */
using Assistant.Database;
using Assistant.Factories.ApplicationElements;
using Assistant.Facades;
using RENRILIO.Authorization.Managers;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers;
using Assistant.Managers.ClientForm;
using Assistant.Managers.Customers;
using Assistant.Managers.OnlineOrders;
using Assistant.Managers.OnlineOrders.Filtering;
using Assistant.Managers.Portal;
using Assistant.Managers.Authorization;
using Assistant.Managers.Scanner;
using Assistant.Repositories;
using Assistant.Services;
using Assistant.Services.Crm;
using Assistant.Services.Customers;
using Assistant.Services.Notifications;
using Assistant.Services.OnlineOrders;
using Assistant.Services.OnlineOrders.Filtering;
using Assistant.Services.Portal;
using Assistant.Services.Scanner;
using RENRILIO.Database;
using RENRILIO.IoC.Abstract;
using RENRILIO.Localization.Facades;
using Assistant.Database.RealmImpl;
using Assistant.Services.Authorization;

namespace Assistant.IoC
{
    public class CompositionRoot : BaseCompositionRoot
    {
        #region == Static constructor ==

        /// <summary>
        /// Static entry point for building the root; the provider is optional and defaults to null.
        /// </summary>
        public static CompositionRoot Instantiate(IIoCProvider provider = default)
        {
            // A supplied provider is passed to SetContainer before the root is constructed, so the
            // new instance works against that container. With the default null, SetContainer is
            // skipped.
            if (provider is not null)
                SetContainer(provider);

            return new CompositionRoot();
        }
        #endregion

        #region == Protected methods ==

        /// <summary>
        /// Registers every service interface as a singleton, so each resolve of a given interface
        /// gets the instance the container holds for it. This override does not call
        /// base.RegisterServices.
        /// </summary>
        protected override void RegisterServices()
        {
            Container.RegisterSingleton<IUserService, UserService>();
            Container.RegisterSingleton<IProductsService, ProductsService>();
            Container.RegisterSingleton<ISalesService, SalesService>();
            Container.RegisterSingleton<IMarketService, MarketService>();
            Container.RegisterSingleton<IPriceTagFormatsService, PriceTagFormatsService>();
            Container.RegisterSingleton<IPriceLabelsService, PriceLabelsService>();
            Container.RegisterSingleton<IScanHistoryService, ScanHistoryService>();
            Container.RegisterSingleton<IDocumentsCatalogService, DocumentsCatalogService>();
            Container.RegisterSingleton<IOrdersService, OrdersService>();
            Container.RegisterSingleton<IInvoiceService, InvoiceService>();
            Container.RegisterSingleton<IAgentsService, AgentsService>();
            Container.RegisterSingleton<IRolesService, RolesService>();
            Container.RegisterSingleton<IOnlineOrdersCatalogService, OnlineOrdersCatalogService>();
            Container.RegisterSingleton<INotificationsService, NotificationsService>();
            Container.RegisterSingleton<IClientFormService, ClientFormService>();
            Container.RegisterSingleton<IPortalService, PortalService>();
            Container.RegisterSingleton<IColleaguesService, ColleaguesService>();
            Container.RegisterSingleton<IDepartmentsService, DepartmentsService>();
            Container.RegisterSingleton<ITransportServicesService, TransportServicesService>();
            Container.RegisterSingleton<ICustomersService, CustomersService>();
            Container.RegisterSingleton<IScannerService, ScannerService>();
            Container.RegisterSingleton<ITokensService, TokensService>();
        }

        /// <summary>
        /// Registers manager singletons without calling base.RegisterManagers. IUserContext is
        /// registered here next to the managers.
        /// </summary>
        protected override void RegisterManagers()
        {
            Container.RegisterSingleton<IUserManager, UserManager>();
            Container.RegisterSingleton<IUserContext, UserContext>();
            Container.RegisterSingleton<IProductsManager, ProductsManager>();
            Container.RegisterSingleton<ISalesManager, SalesManager>();
            Container.RegisterSingleton<IMarketManager, MarketManager>();
            Container.RegisterSingleton<IPriceTagFormatsManager, PriceTagFormatsManager>();
            Container.RegisterSingleton<IPriceLabelsManager, PriceLabelsManager>();
            Container.RegisterSingleton<IScanHistoryManager, ScanHistoryManager>();
            Container.RegisterSingleton<IAssistantLoginManager, AssistantLoginManager>();
            // Registered through a factory that resolves IAssistantLoginManager, so a request for
            // ILoginManager yields the AssistantLoginManager singleton registered on the previous
            // line. No separate instance is made for this interface, and the two registrations
            // must stay together.
            Container.RegisterSingleton<ILoginManager>(() => Container.Resolve<IAssistantLoginManager>());
            Container.RegisterSingleton<IOrdersManager, OrdersManager>();
            Container.RegisterSingleton<IDocumentsCatalogManager, DocumentsCatalogManager>();
            Container.RegisterSingleton<IAgentsManager, AgentsManager>();
            Container.RegisterSingleton<IInvoicesManager, InvoicesManager>();
            Container.RegisterSingleton<IOnlineOrdersManager, OnlineOrdersManager>();
            Container.RegisterSingleton<IRolesManager, RolesManager>();
            Container.RegisterSingleton<IClientFormManager, ClientFormManager>();
            Container.RegisterSingleton<IAppManager, AppManager>();
            Container.RegisterSingleton<IPortalManager, PortalManager>();
            Container.RegisterSingleton<IColleaguesManager, ColleaguesManager>();
            Container.RegisterSingleton<IDepartmentsManager, DepartmentsManager>();
            Container.RegisterSingleton<ITransportServicesManager, TransportServicesManager>();
            Container.RegisterSingleton<ICustomersManager, CustomersManager>();
            Container.RegisterSingleton<IScannerManager, ScannerManager>();
            Container.RegisterSingleton<IRefreshTokenManager, RefreshTokenManager>();
        }

        /// <summary>
        /// Calls the base method first, then adds the app's product, sales document, price tag and
        /// price tag format repositories.
        /// </summary>
        protected override void RegisterRepositories()
        {
            base.RegisterRepositories();

            Container.RegisterSingleton<IProductsRepository, ProductsRepository>();
            Container.RegisterSingleton<ISalesDocumentsRepository, SalesDocumentsRepository>();
            Container.RegisterSingleton<IPriceTagsRepository, PriceTagsRepository>();
            Container.RegisterSingleton<IPriceTagFormatsRepository, PriceTagFormatsRepository>();
        }

        /// <summary>
        /// Keeps the base factories and adds the application elements factory.
        /// </summary>
        protected override void RegisterFactories()
        {
            base.RegisterFactories();

            Container.RegisterSingleton<IApplicationElementsFactory, ApplicationElementsFactory>();
        }

        /// <summary>
        /// Keeps the base facades, then registers the sync, authorization, scan history and agents
        /// facades.
        /// </summary>
        protected override void RegisterFacades()
        {
            base.RegisterFacades();

            Container.RegisterSingleton<IProductsFacade, ProductsFacade>();
            Container.RegisterSingleton<ICartSyncFacade, CartSyncFacade>();
            Container.RegisterSingleton<ITradeDocumentsSyncFacade, TradeDocumentsSyncFacade>();
            Container.RegisterSingleton<IOnlineOrderDocumentsSyncFacade, OnlineOrderDocumentsSyncFacade>();
            Container.RegisterSingleton<IPriceLabelsSyncFacade, PriceLabelsSyncFacade>();
            Container.RegisterSingleton<IAuthorizationFacade, AuthorizationFacade>();
            Container.RegisterSingleton<IPriceLabelFormatsSyncFacade, PriceLabelFormatsSyncFacade>();
            Container.RegisterSingleton<IPriceLabelDocumentsSyncFacade, PriceLabelDocumentsSyncFacade>();
            Container.RegisterSingleton<IScanHistoryFacade, ScanHistoryFacade>();
            Container.RegisterSingleton<IAgentsFacade, AgentsFacade>();
            Container.RegisterSingleton<ITransportDocumentsSyncFacade, TransportDocumentsSyncFacade>();
            // ConstructAndRegisterSingleton returns the instance, and InitAppCulture runs on it
            // right away. The localization facade is therefore created during registration rather
            // than on first resolve. Anything its constructor needs must already be registered
            // when this line runs.
            Container.ConstructAndRegisterSingleton<ILocalizationFacade, LocalizationFacade>().InitAppCulture();
        }

        /// <summary>
        /// Registers the handlers first, then the database context. This override does not call
        /// base.RegisterDependencies.
        /// </summary>
        protected override void RegisterDependencies()
        {
            RegisterHandlers();
            RegisterDatabaseContext();
        }
        #endregion

        #region == Private methods ==

        /// <summary>
        /// The context is registered under the generic interface closed over
        /// SafeRealmAsyncConnection. Consumers must request
        /// IDatabaseContext&lt;SafeRealmAsyncConnection&gt; exactly to receive DatabaseContext.
        /// </summary>
        private void RegisterDatabaseContext()
        {
            Container.RegisterSingleton<IDatabaseContext<SafeRealmAsyncConnection>, DatabaseContext>();
        }

        /// <summary>
        /// Static, unlike RegisterDatabaseContext; this works because Container is reached here
        /// without an instance.
        /// </summary>
        private static void RegisterHandlers()
        {
            Container.RegisterSingleton<IDeepLinksHandler, DeepLinksHandler>();
        }
        #endregion
    }
}
