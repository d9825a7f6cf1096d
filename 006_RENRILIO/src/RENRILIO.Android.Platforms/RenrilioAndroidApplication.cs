/*
 * Bootstraps the Android process. The generic subclass registers the setup type, and the base
 * class records itself as Instance. In OnCreate it starts App Center crash reporting, watches the
 * process lifecycle, initializes the MAUI platform and ensures the MvvmCross setup has run.
 * Process-wide start and stop events go to the background service. RegisterSetup runs from the
 * constructors, so it runs before OnCreate.
 */
using Android.Runtime;
using AndroidX.Lifecycle;
using Java.Interop;

namespace RENRILIO.Platforms.Droid
{
	public abstract class RenrilioAndroidApplication<TAndroidSetup, TApplication> : RenrilioAndroidApplication
		where TAndroidSetup : RenrilioSetup<TApplication>, new()
		where TApplication : RenrilioApp, new()
	{
		protected RenrilioAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void RegisterSetup()
		{
			this.RegisterSetupType<TAndroidSetup>();
		}
	}
	
	public abstract class RenrilioAndroidApplication : Android.App.Application, IMvxAndroidApplication, ILifecycleObserver
	{
		/// <summary>
		/// Set by each constructor, so it points at the most recently created application object.
		/// </summary>
		public static RenrilioAndroidApplication? Instance { get; private set;}

		protected abstract string? AppCenterAppSecret { get; }

		private IBackgroundService? backgroundService;
		protected IBackgroundService? BackgroundService
		{
			get
			{
				// Resolves on every access; when Container is null the call is skipped and the
				// field's previous value is returned.
				BaseCompositionRoot.Container?.TryResolve(out backgroundService);
				return backgroundService;
			}
		}

		public RenrilioAndroidApplication()
		{
			Instance = this;
			// Virtual call from a constructor: a derived override runs before the derived
			// constructor body.
			RegisterSetup();
		}
		
		public RenrilioAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Instance = this;
			RegisterSetup();
		}
		
		public override void OnCreate()
        {
            // App Center starts first, before any other step in OnCreate, so it is active while
            // the later steps run.
            SetupAppCenter();
            // Observes the whole process rather than one activity, so Started and Stopped fire
            // when the app as a whole moves to the foreground or background.
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);
            Microsoft.Maui.ApplicationModel.Platform.Init(this);
            base.OnCreate();

            (MvxAndroidSetupSingleton.EnsureSingletonAvailable(this) as MvxAndroidSetupSingleton)?.EnsureInitialized();
        }
		
		protected virtual void SetupAppCenter()
		{
			AppCenter.Start(AppCenterAppSecret, typeof(Microsoft.AppCenter.Crashes.Crashes));
		}

        protected virtual void RegisterSetup()
		{
		}

		/// <summary>
		/// Export exposes the method to Java so the lifecycle annotation can invoke it.
		/// </summary>
		[Lifecycle.Event.OnStop, Export]
        public virtual void Stopped()
        {
            BackgroundService?.RaiseDidEnterBackground();
        }

        [Lifecycle.Event.OnStart, Export]
        public virtual void Started()
        {
            BackgroundService?.RaiseWillEnterForeground();
        }
	}
}
