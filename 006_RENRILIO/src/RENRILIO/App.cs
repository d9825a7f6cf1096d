/*
 * Defines the core MvvmCross application. Initialize fills the shared container with messengers,
 * providers, app services, exception handlers, authorization, device, permission, navigation, GPS,
 * REST client and HTTP response services. It then lets the subclass's composition root run its own
 * Initialize and starts version tracking. Startup gets a session manager, resolving or registering
 * it, then finishes the previous session before starting a new one, with the work passed to
 * Helpers.HandleIfThrows. Most registration steps are protected virtual so subclasses can replace
 * them.
 */
namespace RENRILIO;

public abstract class RenrilioApp : MvxApplication
{
	protected abstract BaseCompositionRoot CreateCompositionRoot(IIoCProvider ioCProvider);

    /// <summary>
    /// Static, so the session manager is shared by all instances and looked up only while it is
    /// still null.
    /// </summary>
    private static ISessionManager? SessionManager { get; set;}

	public override void Initialize()
	{
		RenrilioLogger.Trace(GetType());
		
		RegisterMessengers();
		RegisterProviders();
		RegisterAppServices();
		RegisterExceptionHandlers();
		RegisterAuthorizationPlugin();
		RegisterDeviceServicesPlugin();
		RegisterPermissionsPlugin();
		RegisterNavigationService();
		RegisterNavigationManager();
		RegisterGpsLocationManager();
		// RegisterRestClient resolves INativeHttpClientHandlerFactory at this point, so a platform
		// setup must have registered it beforehand.
		RegisterRestClient();
		RegisterHttpResponseMessageHandler();
		
		// The composition root is created after the built-in registrations, so its Initialize can
		// resolve them.
		var compositionRoot = CreateCompositionRoot(BaseCompositionRoot.Container);
		compositionRoot.Initialize();

		VersionTracking.Track();
	}
	
	public override Task Startup()
	{
		base.Startup();
		
		RenrilioLogger.Trace(GetType());
		
		// The async work goes to HandleIfThrows and is not awaited; Startup returns a completed
		// task without waiting for the session work.
		Helpers.HandleIfThrows(async () =>
		{
			if (SessionManager is null)
			{
				// First tries the concrete Application.SessionManager type; if that fails, it
				// registers the type under ISessionManager and resolves it through the interface.
				if (BaseCompositionRoot.Container.TryResolve(out Application.SessionManager container))
				{
					SessionManager = container;
				}
				else
				{	
					BaseCompositionRoot.Container.RegisterSingleton<ISessionManager, Application.SessionManager>();
					SessionManager = BaseCompositionRoot.Container.Resolve<ISessionManager>();
				}
			}
			
			// The previous session is completed before StartNewSession is called.
			await SessionManager.FinishWithLastSessionAsync();
			SessionManager.StartNewSession();
		});
		
		return Task.CompletedTask;
	}

	protected virtual void RegisterExceptionHandlers()
	{
		RenrilioLogger.Trace(GetType());
		
		ExceptionHandlersRegistration.Register<UnauthorizedException, UnauthorizedExceptionHandler>();
		// Unlike the UnauthorizedException handler, which is registered by type, this handler gets
		// a factory that passes the thrown exception to its constructor.
		ExceptionHandlersRegistration.Register<NoInternetException, NoInternetExceptionHandler>(exception => new NoInternetExceptionHandler(exception));

		RegisterAnalyticsExceptionHandler();
	}

	protected virtual void RegisterProviders()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<INavigationInfoProvider, NavigationInfoProvider>();
	}
	
	protected virtual void RegisterAnalyticsExceptionHandler()
	{
		RenrilioLogger.Trace(GetType());
		
		// Uses RegisterType rather than RegisterSingleton, unlike the other registrations here.
		BaseCompositionRoot.Container.RegisterType<IAnalyticsExceptionHandler, AppCenterExceptionHandler>();
	}

	protected virtual void RegisterGpsLocationManager()
	{
		RenrilioLogger.Trace(GetType());
		
		BaseCompositionRoot.Container.RegisterSingleton<IGpsLocationManager, GpsLocationManager>();
	}

	protected virtual void RegisterRestClient()
	{
		RenrilioLogger.Trace(GetType());
		
		var clientHandlerFactory = BaseCompositionRoot.Container.Resolve<INativeHttpClientHandlerFactory>();
		// The handler factory is resolved once, now; the RestClient lambda calls Create() with
		// defaults, so the handler has no logging wrapper.
		BaseCompositionRoot.Container.RegisterSingleton<IRestClient, RestClient>(_ => new RestClient(clientHandlerFactory.Create()));
	}
	
	protected virtual void RegisterHttpResponseMessageHandler()
	{	
		RenrilioLogger.Trace(GetType());
		
		BaseCompositionRoot.Container.RegisterSingleton<IHttpResponseMessageHandler, HttpResponseMessageHandler>();
	}

	protected virtual void RegisterNavigationService()
	{
		RenrilioLogger.Trace<RenrilioApp>();

		BaseCompositionRoot.Container.RegisterSingleton<IMvxNavigationService, NavigationService>();
	}

	protected virtual void RegisterNavigationManager()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<INavigationManager, NavigationManager>();
	}

	protected virtual void RegisterMessengers()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<IMvxMessenger, MvxMessengerHub>();
		BaseCompositionRoot.Container.RegisterSingleton<IMessenger, Messenger>();
	}

	private void RegisterAppServices()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<ISynchronizationContext, Application.SynchronizationContext>();
		BaseCompositionRoot.Container.RegisterSingleton<IBackgroundService, BackgroundService>();
		BaseCompositionRoot.Container.RegisterSingleton<IJobScheduler, JobScheduler>();
		BaseCompositionRoot.Container.RegisterSingleton<ISessionManager, Application.SessionManager>();
	}

	private void RegisterAuthorizationPlugin()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<ILoginService, LoginService>();
		BaseCompositionRoot.Container.RegisterSingleton<ITokenManager, TokenManager>();
		BaseCompositionRoot.Container.RegisterSingleton<ILoginManager, LoginManager>();
	}

	private void RegisterDeviceServicesPlugin()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<IPhotoManager, PhotoManager>();
	}

	private void RegisterPermissionsPlugin()
	{
		RenrilioLogger.Trace<RenrilioApp>();
		
		BaseCompositionRoot.Container.RegisterSingleton<IPermissionsManager, PermissionsManager>();
	}
}
