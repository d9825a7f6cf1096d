/*
 * Backs a scanning screen: it exposes bindable flashlight and scanning-state properties, passes
 * each scan to the scanner manager, and sends the result's deep link to the deep link handler.
 * Camera permission is requested through the UI thread runner before the camera is used. The
 * animation flag is read once from stored preferences and then kept current by a messenger
 * subscription. Dispose ends that subscription.
 */
using System;
using System.Threading.Tasks;
using Assistant.Common;
using Assistant.Data.Entities.Scanner;
using Assistant.Data.Enums.Scanner;
using Assistant.EventArgs.DeepLinks;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.Scanner;
using Assistant.Messages.Notifications;
using RENRILIO.Commands;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Messengers;
using RENRILIO.Platform;
using RENRILIO.Reporting;
using JetBrains.Annotations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Scan
{
    public class ScannerViewModel : MvxNotifyPropertyChanged, IDisposable
    {
        [NotNull] private readonly IOnUiThreadRunner _onUiThreadRunner;
        [NotNull] private readonly IScannerManager _scannerManager;
        private readonly IDeepLinksHandler _deepLinksHandler;

        private bool _isFlashlightTurnedOn;
        private bool _isScanning;

        private IDisposable _scannerAnimationPropertyChangedSubscription;

        public ScannerViewModel(
            IDeviceInfo deviceInfo,
            IOnUiThreadRunner onUiThreadRunner,
            IScannerManager scannerManager,
            IDeepLinksHandler deepLinksHandler,
            IMessenger messenger)
        {
            _onUiThreadRunner = onUiThreadRunner;
            _scannerManager = scannerManager;
            _deepLinksHandler = deepLinksHandler;

            _scannerAnimationPropertyChangedSubscription =
                messenger.Subscribe<SettingsPropertyChangedMessage>(OnPropertyChangedMessage);

            // Defaults to false when no preference is stored. Later changes arrive through
            // OnPropertyChangedMessage, not by reading preferences again.
            UseAnimations = Preferences.Get(SettingsConstants.ScannerAnimationEnabled, false);

            // The can-execute check uses the same device flag as IsFlashlightSupported, so the
            // toggle stays disabled on devices without a flashlight. Each run flips
            // IsFlashlightTurnedOn, and SetProperty raises the change.
            ToggleFlashlightCommand = new SafeCommand(() => IsFlashlightTurnedOn = !IsFlashlightTurnedOn,
                () => deviceInfo.IsFlashlightSupported);
            IsFlashlightSupported = deviceInfo.IsFlashlightSupported;
        }

        public ISafeCommand ToggleFlashlightCommand { get; }

#pragma warning disable CA1822
        public bool IsFlashlightSupported { get; }
#pragma warning restore CA1822

        public bool IsFlashlightTurnedOn
        {
            get => _isFlashlightTurnedOn;
            set => SetProperty(ref _isFlashlightTurnedOn, value);
        }

        /// <summary>
        /// This plain setter raises no notification, so any change must call RaisePropertyChanged
        /// itself.
        /// </summary>
        public bool UseAnimations { get; private set; }

        public bool IsScanning
        {
            get => _isScanning;
            set => SetProperty(ref _isScanning, value);
        }

        public async Task<ScanOutputEntity> ScanAsync(ScanResultEntity scanResult, bool writeToHistory)
        {
            // The finally block resets IsScanning even when the manager or handler throws, and the
            // exception still reaches the caller.
            try
            {
                IsScanning = true;

                var output = await _scannerManager.ScanAllAsync(scanResult, writeToHistory);
                // With writeToHistory true, a Good result is returned without any navigation. With
                // writeToHistory false, its deep link is opened.
                if (output.EntityType == ScanEntityType.Good)
                {
                    if (!writeToHistory)
                    {
                        await _deepLinksHandler.HandleAsync(output.DeepLink, false);
                    }
                }
                else if (output.EntityType == ScanEntityType.Customer)
                {
                    // The customer bio is only on the derived ScanCustomerOutputEntity, so the
                    // cast relies on Customer results always having that type.
                    var deepLinksCustomArgs = new DeepLinksCustomArgs
                    {
                        Customer = ((ScanCustomerOutputEntity) output).CustomerBioEntity
                    };

                    await _deepLinksHandler.HandleAsync(output.DeepLink, deepLinksCustomArgs, false);
                }
                else
                {
                    await _deepLinksHandler.HandleAsync(output.DeepLink, false);
                }

                return output;
            }
            finally
            {
                IsScanning = false;
            }
        }

        public async Task<bool> CheckAndRequestCameraPermissionAsync()
        {
            RenrilioLogger.Trace<ScannerViewModel>(nameof(CheckAndRequestCameraPermissionAsync));

            // The request is sent through the UI thread runner. Granted or Limited returns true,
            // and any other status returns false.
            var permissionStatus = await _onUiThreadRunner.RunAsync(async () =>
                await Permissions.RequestAsync<Permissions.Camera>());

            return permissionStatus == PermissionStatus.Granted ||
                   permissionStatus == PermissionStatus.Limited;
        }

        public void Dispose()
        {
            // Setting the field to null after disposing makes a second Dispose call do nothing.
            _scannerAnimationPropertyChangedSubscription?.Dispose();
            _scannerAnimationPropertyChangedSubscription = null;
        }

        private void OnPropertyChangedMessage([NotNull] SettingsPropertyChangedMessage message)
        {
            // Settings messages for other keys are ignored.
            if (message.ItemViewModel.SettingsKey == SettingsConstants.ScannerAnimationEnabled)
            {
                UseAnimations = message.ItemViewModel.IsSelected;
                RaisePropertyChanged(nameof(UseAnimations));
            }
        }
    }
}
