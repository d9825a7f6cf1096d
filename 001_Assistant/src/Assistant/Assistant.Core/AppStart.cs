/*
 * Picks the app's first screen: when the app starts, MvvmCross calls NavigateToFirstViewModel,
 * which opens SplashViewModel.
 */
using System.Threading.Tasks;
using Assistant.ViewModel.Login;
using RENRILIO.Reporting;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Assistant
{
	public class AppStart : MvxAppStart
	{
		public AppStart(IMvxApplication application, IMvxNavigationService navigationService)
		: base(application, navigationService)
		{}

		protected override Task NavigateToFirstViewModel(object hint = null)
		{
			RenrilioLogger.Trace<AppStart>("NavigateToFirstViewModel");

			// The startup hint, which may be null, is passed on as the splash view model's
			// parameter.
			return NavigationService.Navigate<SplashViewModel, object>(hint);
		}
	}
}
