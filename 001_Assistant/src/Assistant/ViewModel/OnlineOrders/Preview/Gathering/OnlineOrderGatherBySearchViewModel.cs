/*
 * Drives scan-based gathering of one online-order item toward its ordered quantity. Prepare stores
 * the order id, the item and the order details, and copies the item's accepted quantity into a
 * local counter. Each matching scan raises that counter and writes it back into the item, clearing
 * any refusal data. When the accepted quantity reaches the ordered quantity, the screen does one
 * of two things. If the item has virtual stores, it hands off to
 * OnlineOrderGatherManuallyViewModel and closes with true only if that screen returns true.
 * Otherwise it shows a completion dialog and closes with Result true.
 */
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.Data.Entities.Scanner;
using Assistant.Extensions;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.Scanner;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Extensions;
using RENRILIO.Platform;
using RENRILIO.ViewModel.Abstract;
using Microsoft.Maui.Devices;
using System.Threading.Tasks;

namespace Assistant.ViewModel.OnlineOrders.Preview.Gathering;

using Resources = Assistant.Resources.Strings;

public class OnlineOrderGatherBySearchViewModel
	: BaseSearchByScanViewModel, IPageViewModelWithResult<bool>
{
	private long _orderId;

	private OnlineOrderGoodEntity _itemEntity;
	private decimal _acceptedQuantity;

	private OnlineOrderDetailsEntity _orderDetailsEntity;

	public OnlineOrderGatherBySearchViewModel(IDeviceInfo deviceInfo,
		IDialog dialog,
		IOnUiThreadRunner onUiThreadRunner,
		IScannerManager scannerManager,
		IDeepLinksHandler deepLinksHandler)
		: base(deviceInfo, dialog, onUiThreadRunner, scannerManager, deepLinksHandler)
	{
		EnterNumberManuallyCommand = new SafeAsyncCommand(OnCountEnteredManuallyAsync);
		CloseCompletionSource = new TaskCompletionSource<bool>();
	}

	public bool Result { get; private set; }

	public TaskCompletionSource<bool> CloseCompletionSource { get; }

	public string AcceptedCountStringPresentation
		=> $"{(double)_acceptedQuantity} {_itemEntity.UnitEntity.Name}";

	public override string ErrorMessage => "{0}";

	public override string Title => Resources.ScannerText;

	public void Prepare((long, OnlineOrderGoodEntity, OnlineOrderDetailsEntity) parameter)
	{
		_orderId = parameter.Item1;
		_itemEntity = parameter.Item2;
		_orderDetailsEntity = parameter.Item3;
		_acceptedQuantity = _itemEntity.AcceptedQuantity;
	}

	public override void ViewDestroy(bool viewFinishing = true)
	{
		// Cancels the completion source only while its task is still pending, so a result already
		// set by closing is not replaced.
		if (viewFinishing && CloseCompletionSource?.Task is { IsCanceled: false, IsCompleted: false, IsFaulted: false })
		{
			CloseCompletionSource?.TrySetCanceled();
		}

		base.ViewDestroy(viewFinishing);
	}

	public Task CloseWithResultAsync() => NavigationManager.CloseAsync(this, Result);

	protected override async Task OnNumberEnteredFromScanAsync(ScanResultEntity scanResultEntity)
	{
		Vibration.Vibrate();

		await Task.Delay(750);

		// A scan matches either on the raw barcode or on the product code taken from a QR payload
		// and compared with the vendor code.
		if (scanResultEntity.Code != _itemEntity.BarCode
			&& scanResultEntity.Code.GetProductCodeFromQrCode() != _itemEntity.VendorCode)
		{
			await Dialog.ShowAsync(Resources.ErrorTitle,
				Resources.NotFound,
				"Ок");

			return;
		}

		// Integer units add 1 (2 → 3). Otherwise one pack is added, for example 1.0 + PackFactor
		// 0.5 = 1.5. A PackFactor of 0 adds the whole ordered quantity, so 0 + 2.4 = 2.4.
		var acceptedQuantity = _itemEntity.UnitEntity.IsInteger
			? _acceptedQuantity + 1
			: _acceptedQuantity + (_itemEntity.UnitEntity.PackFactor > 0
				? _itemEntity.UnitEntity.PackFactor
				: _itemEntity.Quantity);

		// An increment that would pass the ordered quantity is dropped. For example, with quantity
		// 3 and accepted 3, a step to 4 is ignored, but the completion check below still runs.
		if (acceptedQuantity <= _itemEntity.Quantity)
		{
			_acceptedQuantity = acceptedQuantity;

			_itemEntity.AcceptedQuantity = _acceptedQuantity;
			// A counted scan removes any earlier refusal: refused becomes the remainder, and the
			// cancel type and comments are reset.
			_itemEntity.RefusedQuantity = _itemEntity.Quantity - _acceptedQuantity;
			_itemEntity.ProvisionCancelTypeId = 0;
			_itemEntity.Comments = string.Empty;

			await RaisePropertyChanged(nameof(AcceptedCountStringPresentation));
		}

		if (_itemEntity.AcceptedQuantity >= _itemEntity.Quantity)
		{
			if (_itemEntity.VirtualStores.IsNotEmpty())
			{
				await Dialog.ShowAsync(
					Resources.DocumentsValidationPayAttention,
					Resources.OnlineOrdersVStoreNeedFillStore,
					Resources.GotItTitle);

				await Task.Delay(750);

				await OnCountEnteredManuallyAsync();
				return;
			}

			await Dialog.ShowAsync(
				"Завершено!",
				$"Зібрано необхідну кількість - {_itemEntity.Quantity.AsDisplayValueWithTruncateIfInteger(_itemEntity.UnitEntity.IsInteger)} {_itemEntity.UnitEntity.Name}",
				Resources.GotItTitle);

			Result = true;

			await CloseWithResultAsync();
		}
	}

	private async Task OnCountEnteredManuallyAsync()
	{
		// Writes the local count into the item first, because the manual screen reads and compares
		// against AcceptedQuantity on that entity.
		_itemEntity.AcceptedQuantity = _acceptedQuantity;

		var result = await NavigationManager
			.NavigateAsync<OnlineOrderGatherManuallyViewModel,
				(long, OnlineOrderGoodEntity, Data.Enums.OnlineDocuments.OnlineOrderDocumentStatus),
				bool>((_orderId, _itemEntity, _orderDetailsEntity.Status));

		if (result)
		{
			Result = true;
			await CloseWithResultAsync();
		}
	}
}
