/*
 * Creates MvvmCross view models through the IoC container and runs their lifecycle. When the app
 * is not alive, only the splash view model goes through the lifecycle; others are returned just
 * constructed. Both Load overloads follow the same steps: reject a null type, construct, wrap
 * construction failures, check ShouldSkipLifecycle, then run the base lifecycle with or without a
 * typed parameter.
 */
using System;
using Assistant.Services;
using Assistant.ViewModel.Login;
using RENRILIO.IoC.Abstract;
using MvvmCross.Exceptions;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel
{
    public class AssistantViewModelLocator : MvxDefaultViewModelLocator
    {
        private IPlatformService _platformService;
        /// <summary>
        /// Resolved from the container on first use and cached in the field. Because of the ??
        /// check, a null result would be resolved again on the next read.
        /// </summary>
        protected IPlatformService PlatformService => _platformService ?? (_platformService = BaseCompositionRoot.Container.Resolve<IPlatformService>());

        public override IMvxViewModel Load(Type viewModelType, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            if (viewModelType == null)
            {
                throw new ArgumentNullException(nameof(viewModelType));
            }

            IMvxViewModel viewModel;
            try {
                viewModel = (IMvxViewModel)MvvmCross.Mvx.IoCProvider.IoCConstruct(viewModelType);
            }
            catch (Exception exception) {
                // MvxWrap wraps the failure with the view model type name, so the error shows
                // which type could not be built.
                throw exception.MvxWrap("Problem creating viewModel of type {0}", viewModelType.Name);
            }

            // Skip lifecycle call if a ViewModel is not splash and the app is not alive
            if (ShouldSkipLifecycle(viewModelType))
            {
                return viewModel;
            }

            RunViewModelLifecycle(viewModel, parameterValues, savedState, navigationArgs);
            return viewModel;
        }
        
        public override IMvxViewModel<TParameter> Load<TParameter>(Type viewModelType, TParameter param, IMvxBundle parameterValues, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            if (viewModelType == null)
            {
                throw new ArgumentNullException(nameof(viewModelType));
            }

            IMvxViewModel<TParameter> viewModel;
            try
            {
                viewModel = (IMvxViewModel<TParameter>)MvvmCross.Mvx.IoCProvider.IoCConstruct(viewModelType);
            }
            catch (Exception exception)
            {
                throw exception.MvxWrap("Problem creating viewModel of type {0}", viewModelType.Name);
            }

            // Skip lifecycle call if a ViewModel is not splash and the app is not alive
            if (ShouldSkipLifecycle(viewModelType))
            {
                return viewModel;
            }

            RunViewModelLifecycle(viewModel, param, parameterValues, savedState, navigationArgs);
            return viewModel;
        }

        private bool ShouldSkipLifecycle(Type viewModelType)
        {
            // Example: a non-splash view model while IsAppAlive is false gives true, so it skips
            // the lifecycle. SplashViewModel always gives false and is always initialized.
            return !(viewModelType == typeof(SplashViewModel)) && !PlatformService.IsAppAlive;
        }
    }
}
