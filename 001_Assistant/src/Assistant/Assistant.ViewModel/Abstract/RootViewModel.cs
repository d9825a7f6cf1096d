/*
 * Base for root view models that own a list of children. Connectivity changes are logged and
 * re-raised as property changes. A language change is passed on to the view through
 * LanguageChangedInteraction. A command exposes the subclass's logic for showing the first
 * children. On iOS, initialization prepares the children before the base initialization, and
 * afterwards runs every child's InitializeCommand at the same time, waiting for all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENRILIO.ViewModel;
using RENRILIO.EventArgs;
using RENRILIO.Reporting;
using RENRILIO.Localization.Messages;
using RENRILIO.Localization.ViewModels;
using Assistant.Extensions;
using MvvmCross.ViewModels;
using RENRILIO.IoC.Abstract;
using RENRILIO.Platform;
using RENRILIO.Commands;


namespace Assistant.ViewModel.Abstract
{
	public abstract class RootViewModel<TChildViewModel> : LanguageChangedAwareViewModel
		where TChildViewModel : ChildViewModel
	{
		/// <summary>
		/// Resolved from the container in the constructor, so the container must be set up before
		/// any root view model is created.
		/// </summary>
		private readonly IDeviceInfo _deviceInfo;
		
		#region Properties

		public abstract IList<TChildViewModel> ChildViewModels { get; }
		public MvxInteraction LanguageChangedInteraction { get; }
		public ISafeAsyncCommand ShowInitialChildViewModelsCommand { get; }

		#endregion


		#region Methods

		protected override void OnInternetConnectionChanged(object sender, InternetConnectionChangedEventArgs eventArgs)
		{
			RenrilioLogger.Trace(GetType(), (nameof(eventArgs), eventArgs?.ToString()), null, nameof(OnInternetConnectionChanged));

			RaisePropertyChanged(() => IsInternetConnected);
		}

		protected override void OnPoorInternetConnectionChanged(object sender, bool isPoorInternetConnection)
		{
			RenrilioLogger.Trace(GetType(), (nameof(isPoorInternetConnection), isPoorInternetConnection.ToString()), null, nameof(OnPoorInternetConnectionChanged));

			RaisePropertyChanged(() => IsPoorInternetConnection);
		}

		protected override void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
		{
			base.OnLanguageChanged(languageChangedMessage);

			// Raised after the base handling, so the view reacts once the view model has already
			// processed the new language.
			LanguageChangedInteraction.Raise();
		}

		protected override async Task InitializeAsync()
		{
			// The children are prepared before the base initialization, but only on iOS.
			if (_deviceInfo.IsIos())
			{
				await CallPrepareForChildViewModelsAsync();
			}

			await base.InitializeAsync();

			if (_deviceInfo.IsIos())
			{
				// Task.WhenAll finishes only when every child's initialization has finished.
				await Task.WhenAll(ChildViewModels.Select(x => x.InitializeCommand.ExecuteAsync(false)).ToArray());
			}
		}

		protected abstract Task CallPrepareForChildViewModelsAsync();
		
		protected abstract Task ShowInitialChildViewModelsAsync();

		#endregion


		#region Constructors

		protected RootViewModel()
		{
			_deviceInfo = BaseCompositionRoot.Container.Resolve<IDeviceInfo>();

			ShowInitialChildViewModelsCommand = new SafeAsyncCommand(ShowInitialChildViewModelsAsync);
			LanguageChangedInteraction = new MvxInteraction();
		}
		
		#endregion
	}
}
