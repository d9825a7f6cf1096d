/*
 * Configures MvvmCross on Android for a RenrilioApp type. It registers the platform
 * implementations for device info, the HTTP handler, brightness, connectivity, the UI thread
 * runner, dialogs, secure storage, GPS and target data binding in the shared BaseCompositionRoot
 * container. It also routes Serilog to logcat, trace and a rolling log file, and adds custom
 * binding targets, a default binding name, a value converter assembly and the view presenter.
 * MvvmCross invokes these overrides while it sets up, and most steps are virtual so an app setup
 * can replace them.
 */
using System.Reflection;
using Android.App;
using Serilog;

namespace RENRILIO.Platforms.Droid
{
	public class RenrilioSetup<TApp> : MvxAndroidSetup<TApp> where TApp : RenrilioApp, new()
	{
		private TApp? application;
		/// <summary>
		/// Resolved on first access and cached. If the registered IMvxApplication is not a TApp,
		/// the value stays null and the cast is tried again on the next access.
		/// </summary>
		protected TApp? Application => application ??= BaseCompositionRoot.Container.Resolve<IMvxApplication>() as TApp;
		
		protected override void RegisterDefaultSetupDependencies(IMvxIoCProvider iocProvider)
		{
			base.RegisterDefaultSetupDependencies(iocProvider);
			
			// Device info is registered along with the default setup dependencies rather than in
			// InitializeFirstChance like the other platform services.
			RegisterDeviceInfo();
		}
		
		protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
		{
			base.InitializeFirstChance(iocProvider);

			RenrilioLogger.Trace(GetType());
			
			// Needed for SQLite
			SQLitePCL.Batteries_V2.Init();
			
			// RenrilioApp.RegisterRestClient resolves INativeHttpClientHandlerFactory from the
			// container, so this registration must exist before the app's Initialize runs.
			RegisterNativeHttpClientHandlerFactory();
			RegisterDeviceScreenBrightness();
			RegisterConnectivityService();
			RegisterUiThreadRunner();

			// A single Dialog instance is built here and handed out for every IDialog request; the
			// lambda reads CurrentActivity each time it is invoked rather than capturing it now.
			var dialog = new Platform.Dialog(() => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity!);
			BaseCompositionRoot.Container.RegisterSingleton<IDialog>(() => dialog);

			BaseCompositionRoot.Container.RegisterSingleton<ISecureStorage, DroidSecureStorage>();
			BaseCompositionRoot.Container.RegisterSingleton<IGpsLocationManager, DroidGpsLocationManager>();
			BaseCompositionRoot.Container.RegisterSingleton<ITargetDataBindingFactory, TargetDataBindingFactory>();
			
			// The factory is resolved right after registration so the target bindings are added to
			// the same singleton that later resolves return.
			SetupTargetDataBindingFactory(BaseCompositionRoot.Container.Resolve<ITargetDataBindingFactory>());
		}
		
		/// <summary>
		/// ViewMarginTargetDataBinding is registered five times, once per key, giving each margin
		/// variant its own entry in the factory.
		/// </summary>
		protected virtual void SetupTargetDataBindingFactory(ITargetDataBindingFactory dataBindingFactory)
		{
			TextViewTextTargetDataBinding.Register(dataBindingFactory);
			ImageViewResourceIdTargetDataBinding.Register(dataBindingFactory);
			ImageButtonResourceIdTargetDataBinding.Register(dataBindingFactory);
			ImageViewResourceNameTargetDataBinding.Register(dataBindingFactory);
			ImageButtonResourceNameTargetDataBinding.Register(dataBindingFactory);
			ImageViewTintTargetDataBinding.Register(dataBindingFactory);
			RatingBarRatingTargetDataBinding.Register(dataBindingFactory);
			TextViewTextFormattedTargetDataBinding.Register(dataBindingFactory);
			CompoundButtonCheckedTargetDataBinding.Register(dataBindingFactory);
			ViewMarginTargetDataBinding.Register(dataBindingFactory, "ViewMarginTargetDataBindingMarginKey");
			ViewMarginTargetDataBinding.Register(dataBindingFactory, "ViewMarginTargetDataBindingTopMarginKey");
			ViewMarginTargetDataBinding.Register(dataBindingFactory, "ViewMarginTargetDataBindingBottomMarginKey");
			ViewMarginTargetDataBinding.Register(dataBindingFactory, "ViewMarginTargetDataBindingStartMarginKey");
			ViewMarginTargetDataBinding.Register(dataBindingFactory, "ViewMarginTargetDataBindingEndMarginKey");
        }

		protected override ILoggerProvider CreateLogProvider()
		{
			return new SerilogLoggerProvider();
		}

		protected override ILoggerFactory CreateLogFactory()
		{
			// Sets the global Log.Logger: every level from Verbose up goes to three sinks, each
			// wrapped in Async so writes happen on a background worker instead of the logging
			// thread.
			Log.Logger = new LoggerConfiguration()
				.MinimumLevel.Verbose()
				.WriteTo.Async(config =>
				{
					config.AndroidLog();
				})
				.WriteTo.Async(config => config.Trace())
				.WriteTo.Async(config =>
				{
					// Each log file is capped at 1073741824 bytes (1024 × 1024 × 1024), and at
					// most 31 files are kept.
					config.File(RenrilioLogger.GetFilePath(),
						fileSizeLimitBytes: 1073741824L,
						retainedFileCountLimit: 31
					);
				})
				.CreateLogger();

			// Crash reports get their attachments from RenrilioLogger, hooked up once logging is
			// configured.
			Microsoft.AppCenter.Crashes.Crashes.GetErrorAttachments = RenrilioLogger.GetCrashAttachments;
			
			return new SerilogLoggerFactory();
		}

		protected virtual void RegisterNativeHttpClientHandlerFactory()
		{
			RenrilioLogger.Trace(GetType());
			
			BaseCompositionRoot.Container.RegisterSingleton<INativeHttpClientHandlerFactory, DroidNativeHttpClientHandlerFactory>();
		}
		
		protected virtual void RegisterDeviceInfo()
		{
			BaseCompositionRoot.Container.RegisterSingleton<IDeviceInfo, DroidDeviceInfo>();
            
			RenrilioLogger.Trace(GetType());
		}

        protected virtual void RegisterDeviceScreenBrightness()
        {
            RenrilioLogger.Trace(GetType());
            
            BaseCompositionRoot.Container.RegisterSingleton<IScreenBrightness, DroidScreenBrightness>();
        }

        protected virtual void RegisterConnectivityService()
        {
	        RenrilioLogger.Trace(GetType());

			BaseCompositionRoot.Container.RegisterSingleton<IConnectivityService , DroidConnectivityService>();
        }
        
        protected virtual void RegisterUiThreadRunner()
        {
	        RenrilioLogger.Trace(GetType());

	        BaseCompositionRoot.Container.RegisterSingleton<IOnUiThreadRunner, OnUiThreadRunner>();
        }

		protected override IMvxAndroidViewPresenter CreateViewPresenter()
		{
			RenrilioLogger.Trace(GetType());
			
			// The presenter receives the assemblies MvvmCross scans for Android views.
			return new CleanStackPresenter(AndroidViewAssemblies);
		}
		
		protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
		{
			base.FillTargetFactories(registry);
			
			RenrilioLogger.Trace(GetType());
			
			TextColorBinding.Register(registry);
			TextHtmlBinding.Register(registry);
			
			ImageSourceBinding.Register(registry);
			BackgroundResourceBinding.Register(registry);
		}
		
		protected override void FillBindingNames(IMvxBindingNameRegistry registry)
		{
			base.FillBindingNames(registry);
			
			RegisterDefaultBindingNames(registry);
		}

		protected virtual void RegisterDefaultBindingNames(IMvxBindingNameRegistry registry)
		{
			// Makes Click the default binding target for any View, so a binding that names no
			// target property on a view binds to Click.
			registry.AddOrOverwrite(typeof(Android.Views.View), "Click");
		}
		
		protected override IEnumerable<Assembly> ValueConverterAssemblies
		{
			get
			{
				// Adds the assembly containing BoolToColorConverter, so converters there are found
				// along with the base assemblies.
				return base.ValueConverterAssemblies.Append(typeof(BoolToColorConverter).Assembly);
			}
		}
	}
}
