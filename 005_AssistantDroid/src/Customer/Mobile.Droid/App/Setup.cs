/*
 * Configures MvvmCross startup on Android for the App type. It supplies the view presenter, sends
 * logging through Serilog to the Android log, and registers the project's custom binding targets.
 * It also registers Android implementations of platform services in the shared container. Each
 * override that has base work calls into the base, either before or after its own steps.
 */
using Android.Content;
using Assistant.Droid.Platform;
using Assistant.Managers;
using Assistant.Managers.Notifications;
using Assistant.Providers.RemoteConfig;
using Assistant.Services;
using Bindings = Assistant.Droid.Bindings;
using Assistant.Droid.Presenter;
using Assistant.ExceptionAnalyzers;
using RENRILIO.IoC.Abstract;
using RENRILIO.Localization;
using RENRILIO.Platforms.Droid;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Binding.Bindings.Target.Construction;
using ZXing.Rendering;
using Serilog.Sinks.Xamarin;
using Serilog.Extensions.Logging;
using Serilog;

namespace Assistant.Droid
{
    public class Setup : RenrilioSetup<App>
    {
        public Setup()
        {
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // Replaces the default presenter and hands it AndroidViewAssemblies, the assemblies it
            // searches for view types.
            return new NestedHostFragmentsAndroidViewPresenter(AndroidViewAssemblies);
        }

        protected override ILoggerFactory CreateLogFactory()
        {
            // Sets the global Serilog logger with Debug as the minimum level and the Android log
            // as its sink. A SerilogLoggerFactory built without a logger writes through this
            // global Log.Logger, so the assignment must come before the factory is used.
            Serilog.Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.AndroidLog()
                .CreateLogger();
            return new SerilogLoggerFactory();
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Each Register call adds the target factory for one custom view property to the
            // registry. The custom registrations run before the base registrations.
            Bindings.BackgroundTintBinding.Register(registry);
            Bindings.CompoundDrawableStartBinding.Register(registry);
            Bindings.CompoundDrawableEndBinding.Register(registry);
            Bindings.CompoundDrawableTintTargetBinding.Register(registry);
            Bindings.BadgeDrawableVisibleBinding.Register(registry);
            Bindings.EditTextFocusLostBinding.Register(registry);
            Bindings.MaterialButtonToggleGroupItemsBinding.Register(registry);
            Bindings.MaterialButtonToggleGroupCheckedButtonBinding.Register(registry);
            Bindings.WebViewHtmlTextBinding.Register(registry);
            Bindings.ImageViewTintBinding.Register(registry);
            Bindings.ProductImageWithPlaceholderBinding.Register(registry);
            Bindings.ChipGroupItemsBinding.Register(registry);
            Bindings.ChipGroupFilterItemsBinding.Register(registry);
            Bindings.ChipGroupEnabledBinding.Register(registry);
            Bindings.LinearProgressIndicatorTrackColorBinding.Register(registry);

            base.FillTargetFactories(registry);
        }

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            // The base setup runs first. Each platform service is then registered as a singleton
            // in BaseCompositionRoot.Container, which Application.OnCreate backs with the
            // MvvmCross IoC provider, so each interface resolves to one shared instance.
            base.InitializeFirstChance(iocProvider);
            BaseCompositionRoot.Container.RegisterSingleton<ISystemSettingsManager, SystemSettingsManager>();
            BaseCompositionRoot.Container.RegisterSingleton<IExceptionAnalyzer, DroidExceptionAnalyzer>();

            BaseCompositionRoot.Container.RegisterSingleton<IPlatformService, DroidPlatformService>();
            BaseCompositionRoot.Container.RegisterSingleton<IDeviceIdService, DroidDeviceIdService>();
            BaseCompositionRoot.Container.RegisterSingleton<INotificationsManager, DroidNotificationsManager>();
            BaseCompositionRoot.Container.RegisterSingleton<IRemoteConfigProvider, DroidRemoteConfigProvider>();
        }
    }
}
