/*
 * Sets up the MvvmCross application on top of RenrilioApp. The base class drives setup and calls
 * the overrides here to register the app's REST client, HTTP response handler, dialog provider,
 * exception handlers and view-model locator. Initialize runs the base setup first, then sets
 * AppStart as the start object, then initializes the composition root.
 */
using Assistant.Common;
using Assistant.Data.Dtos;
using Assistant.ExceptionHandlers;
using Assistant.ExceptionHandlers.Portal;
using Assistant.Exceptions;
using Assistant.Exceptions.Portal;
using Assistant.IoC;
using Assistant.Providers.Dialog;
using Assistant.Rest;
using Assistant.Rest.Handlers;
using Assistant.ViewModel;
using Assistant.ViewModel.Login;
using Assistant.Wrappers;
using RENRILIO;
using RENRILIO.Exceptions;
using RENRILIO.ExceptionHandlers;
using RENRILIO.IoC.Abstract;
using RENRILIO.Reporting;
using RENRILIO.Rest;
using MvvmCross.ViewModels;

namespace Assistant
{
	public class App : RenrilioApp
	{
		public override void Initialize()
		{
			base.Initialize();

			RenrilioLogger.Trace<App>("Initialize");

			RegisterCustomAppStart<AppStart>();
			CompositionRoot.Instantiate(null).Initialize();
		}

		protected override BaseCompositionRoot CreateCompositionRoot(IIoCProvider ioCProvider)
		{
			return CompositionRoot.Instantiate(ioCProvider);
		}

		protected override void RegisterExceptionHandlers()
		{
			base.RegisterExceptionHandlers();

			// This runs after the base registrations, so the app's handlers are added on top of
			// them. UnauthorizedException goes through RegisterOrOverride, while the other four
			// use Register.
			ExceptionHandlersRegistration.RegisterOrOverride<UnauthorizedException, AssistantUnauthorizedExceptionHandler>();
			ExceptionHandlersRegistration.Register<MarketNotSetException, MarketNotSetExceptionHandler>();
			ExceptionHandlersRegistration.Register<ApiException, ApiExceptionHandler>();
			ExceptionHandlersRegistration.Register<UserAccessDeniedException, UserAccessDeniedExceptionHandler>();
			ExceptionHandlersRegistration.Register<PortalUserNotFoundException, PortalUserNotFoundExceptionHandler>();

		}

		protected override void RegisterRestClient()
		{
			// There is no base call here, so AssistantRestClient is the only registration this
			// step makes. Because it is a singleton, everything that resolves IRestClient from the
			// container shares one instance.
			BaseCompositionRoot.Container.RegisterSingleton<IRestClient, AssistantRestClient>();
		}

		protected override void RegisterHttpResponseMessageHandler()
		{
			base.RegisterHttpResponseMessageHandler();

			BaseCompositionRoot.Container.RegisterSingleton<IHttpResponseMessageHandler, AssistantHttpResponseMessageHandler>();
		}

		protected override void RegisterProviders()
		{
			base.RegisterProviders();

			BaseCompositionRoot.Container.RegisterSingleton<IAssistantDialogProvider, AssistantDialogProvider>();
		}

		/// <summary>
		/// MvvmCross uses this locator to find view models.
		/// </summary>
		protected override IMvxViewModelLocator CreateDefaultViewModelLocator()
		{
			return new AssistantViewModelLocator();
		}
	}
}
