/*
 * Turns a scanned code into navigation to a document details page. On each scan the device
 * vibrates and the subclass resolves the code into a document entity. A found entity is wrapped in
 * navigation args and opens TDetailsViewModel. A null result or any exception in the lookup or
 * navigation instead shows an error dialog built from ErrorMessage and the scanned code.
 */
using System;
using System.Threading.Tasks;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.ViewModel;
using Assistant.Data.Entities.Documents;
using Assistant.Data.Entities.Scanner;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.Scanner;
using Assistant.NavigationArgs;
using Assistant.Resources;

namespace Assistant.ViewModel.Abstract.Documents.Search
{
	public abstract class BaseDocumentSearchByScanViewModel<TDetailsViewModel, TInEntity, TOutEntity, TActionType> : BaseSearchByScanViewModel
		where TDetailsViewModel : PageViewModel<DocumentDetailsNavigationArgs<TInEntity, TActionType>, TOutEntity>
		where TInEntity : IDocumentItemEntity<TActionType>
		where TOutEntity : IDocumentItemEntity<TActionType>
		where TActionType : struct
	{
		#region Methods
		
		/// <summary>
		/// Resolves a raw scanned code into a document entity; returning null means "not found" and
		/// leads to the error dialog.
		/// </summary>
		protected abstract Task<TInEntity> GetDocumentEntityByCode(string rawCode);

		protected override async Task OnNumberEnteredFromScanAsync(ScanResultEntity scanResultEntity)
		{
			Microsoft.Maui.Devices.Vibration.Vibrate();
			
			try
			{
				var documentEntity = await GetDocumentEntityByCode(scanResultEntity.Code);

				if (documentEntity != null)
				{
					var argsToDocumentDetails = new DocumentDetailsNavigationArgs<TInEntity, TActionType>(documentEntity);

					await NavigationManager.NavigateAsync<TDetailsViewModel, DocumentDetailsNavigationArgs<TInEntity, TActionType>, TOutEntity>(argsToDocumentDetails);

					// Returning here skips the error dialog; only a successful navigation gets
					// this far.
					return;
				}
			}
			catch (Exception ex)
			{
				// After handling, control falls through to the error dialog, so a failed lookup
				// and a missing document look the same to the user.
				ex.Handle();
			}

			// ErrorMessage is used as a format string whose first placeholder gets the scanned
			// code; a null code is shown as an empty string.
			var errorMessage = string.Format(ErrorMessage, scanResultEntity.Code ?? "");

			await Dialog.ShowAsync(Strings.ErrorTitle, errorMessage, "Ок");
		}
		
		#endregion


		#region Constructors

		protected BaseDocumentSearchByScanViewModel(IDeviceInfo deviceInfo, IDialog dialog, IOnUiThreadRunner onUiThreadRunner, IScannerManager scannerManager, IDeepLinksHandler deepLinksHandler) : base(deviceInfo, dialog, onUiThreadRunner, scannerManager, deepLinksHandler)
		{ }
		
		#endregion
	}
}
