/*
 * Lets the user edit the gathered quantity, the AOT flag and the virtual-store split of one
 * online-order item. Prepare copies the item's AOT flag and builds the 1C comment and badges.
 * InitializeAsync then wraps each virtual store, subscribes to its changes and records the
 * starting store total. Confirm is enabled only when something differs from the entity. When
 * stores are shown, the store total must also equal the accepted quantity. ValidateQuantitiesAsync
 * writes the flag and quantity back on confirm. Closing after changes asks first, and refusing
 * delegates to the refuse screen.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Online.Details;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Factories.ApplicationElements;
using Assistant.ViewModel.OnlineOrders.Abstract;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Extensions;
using MvvmCross.ViewModels;
using System.ComponentModel;
using MvvmCross.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Resources;
using RENRILIO.ViewModel.Abstract;

namespace Assistant.ViewModel.OnlineOrders.Preview.Gathering;

using Resources = Assistant.Resources.Strings;

public class OnlineOrderGatherManuallyViewModel : BaseOnlineOrderEditQuantityViewModel
{
	private bool _isAot;
	private string _totalVirtualStoreQuantityStringPresentation;
	private bool _hasChanged;

	private double _originalTotalVStoreQuantity;

	public OnlineOrderGatherManuallyViewModel(
		IApplicationElementsFactory applicationElementsFactory,
		IDialog dialog)
		: base(applicationElementsFactory, dialog)
	{
		ProductBadges = [];

		VirtualStores = new SafeObservableCollection<VirtualStoreItemViewModel>();

		// Flipping IsAot goes through the setter, so confirm availability is re-evaluated.
		ToggleAotCommand = new SafeCommand(() => IsAot = !IsAot);
		RefuseCommand = new SafeAsyncCommand(OnRefuseAsync);
	}

	/// <summary>
	/// Recomputed on every access by summing the current store quantities.
	/// </summary>
	private double TotalVStoreQuantity
		=> VirtualStores.Select(store => store.Quantity).Sum();

	private string GetGatheredVirtualStoreQuantity() =>
		string.Format(Resources.OnlineOrdersVStoreWillBeTransferred, TotalVStoreQuantity);

	public string Barcode => ProductEntity.BarCode;

	public string WarningMessage => $"{Resources.OnlineOrdersGatheringWarningString} " +
		$"- {(double)ProductEntity.Quantity}" +
		$"{ProductEntity.UnitEntity.Name}";

	public bool IsAot
	{
		get => _isAot;
		set => SetProperty(ref _isAot, value, () => ConfirmQuantityCommand.RaiseCanExecuteChanged());
	}

	public SafeObservableCollection<VirtualStoreItemViewModel> VirtualStores { get; }

	public ISafeAsyncCommand RefuseCommand { get; }

	public ISafeCommand ToggleAotCommand { get; }

	public SafeObservableCollection<BadgeItemViewModel> ProductBadges { get; }

	public Comment1CItemViewModel Comment1CViewModel { get; private set; }

	public string TotalVirtualStoreQuantityStringPresentation
	{
		get => _totalVirtualStoreQuantityStringPresentation;
		set => SetProperty(ref _totalVirtualStoreQuantityStringPresentation, value);
	}

	public string ReceiverPlace => string.IsNullOrWhiteSpace(ProductEntity?.Place)
		? null
		: ProductEntity?.Place;

	public string TransferToStringPresentation => string.IsNullOrWhiteSpace(ProductEntity?.VirtualStoreReceiver?.Name)
		? null
		: string.Format(Resources.OnlineOrdersVStoreToStore, ProductEntity?.VirtualStoreReceiver.Name);

	public bool HasVirtualStores => VirtualStores.IsNotEmpty;

	protected override async Task OnQuantityChangedAsync(CartItemQuantityChangedEventArgs arg)
	{
		await base.OnQuantityChangedAsync(arg);

		ConfirmQuantityCommand.RaiseCanExecuteChanged();
	}

	public override void Prepare((long, OnlineOrderGoodEntity, OnlineOrderDocumentStatus) parameter)
	{
		OrderId = parameter.Item1;
		ProductEntity = parameter.Item2;
		DocumentStatus = parameter.Item3;
		IsAot = ProductEntity.IsAot;

		if (ProductEntity.Comments1C.NotNullNorEmpty())
		{
			Comment1CViewModel = new Comment1CItemViewModel(
				ProductEntity.Comments1C,
				LocalizationFacade);

			RaisePropertyChanged(nameof(Comment1CViewModel));
		}

		ProductBadges.ReplaceWith(ProductEntity.ProductBadges.AsEnumerable(LocalizationFacade));
	}

	protected override async Task InitializeAsync()
	{
		await base.InitializeAsync();
		// When the item already has a refused quantity, the warning is shown and stores are never
		// loaded. HasVirtualStores stays false, so confirmation treats the item as having no
		// stores.
		if (ProductEntity?.VirtualStores.IsEmpty() == false)
		{
			if (ProductEntity.RefusedQuantity > 0)
			{
				await Dialog.ShowAsync(
					Resources.DocumentsValidationPayAttention,
					Resources.OnlineOrdersVStoreRefuseWarning,
					"Ок");

				return;
			}

			var truncatedStores = ProductEntity.VirtualStores.Select(store => new VirtualStoreItemViewModel(
				store,
				ProductEntity.UnitEntity,
				(double)ProductEntity.Quantity)).ToList();

			// Each store's PropertyChanged refreshes the total text and confirm availability;
			// these handlers are removed in ViewDestroy.
			truncatedStores.ForEach(store => store.PropertyChanged += OnVirtualStoreQuantityChanged);
			await VirtualStores.ReplaceWithAsync(truncatedStores);
			// Baseline used by CanConfirmQuantity to tell whether the store split was edited.
			_originalTotalVStoreQuantity = VirtualStores.Select(store => store.Quantity).Sum();

			TotalVirtualStoreQuantityStringPresentation = this.GetGatheredVirtualStoreQuantity();
			await RaisePropertyChanged(nameof(HasVirtualStores));
			ConfirmQuantityCommand.RaiseCanExecuteChanged();
		}
	}

	public override void ViewDestroy(bool viewFinishing = true)
	{
		base.ViewDestroy(viewFinishing);

		if (viewFinishing)
		{
			// Detaches the store handlers only when the view is finishing.
			VirtualStores.ForEach(store => store.PropertyChanged -= OnVirtualStoreQuantityChanged);
		}
	}

	private void OnVirtualStoreQuantityChanged(object sender, PropertyChangedEventArgs e)
	{
		ConfirmQuantityCommand.RaiseCanExecuteChanged();
		TotalVirtualStoreQuantityStringPresentation = this.GetGatheredVirtualStoreQuantity();
	}

	protected override Task<bool> ValidateQuantitiesAsync(OnlineOrderGoodEntity entity)
	{
		if (ProductEntity is null)
		{
			return Task.FromResult(false);
		}

		ProductEntity.IsAot = IsAot;
		// An empty quantity field is stored as 0.
		ProductEntity.AcceptedQuantity = MutableProductViewModel.Quantity ?? 0;

		// If accepted plus refused exceeds the ordered amount, the refusal and its details are
		// dropped. For example, ordered 5, refused 2 and accepted 4 gives 6, so refused becomes 0.
		if (ProductEntity.AcceptedQuantity + ProductEntity.RefusedQuantity > ProductEntity.Quantity)
		{
			ProductEntity.RefusedQuantity = 0m;
			if (ProductEntity.RefusedQuantity == 0)
			{
				ProductEntity.Comments = string.Empty;
				ProductEntity.ProvisionCancelTypeId = 0;
			}
		}

		return Task.FromResult(true);
	}

	protected override async Task CloseAsync()
	{
		var result = true;

		// _hasChanged is set by CanConfirmQuantity, so it reflects the last can-execute
		// evaluation. Without changes the screen closes with false immediately.
		if (_hasChanged)
		{
			result = await Dialog.ShowYesNoAsync("Увага!", "При поверненні назад всі ваші зміни буде скасовано", "Закрити", "Залишитись");
		}
		else
		{
			await NavigationManager.CloseAsync(this, false);
			return;
		}

		if (result)
		{
			await NavigationManager.CloseAsync(this, false);
		}
	}

	protected override bool CanConfirmQuantity()
	{
		// The stores count as changed only if they are shown and their current sum differs from
		// the initial sum.
		bool hasVstoreChanged = HasVirtualStores && TotalVStoreQuantity != _originalTotalVStoreQuantity;
		_hasChanged = _isAot != ProductEntity?.IsAot
					  || MutableProductViewModel.Quantity != ProductEntity?.AcceptedQuantity
					  || hasVstoreChanged;

		if (_hasChanged)
		{
			if (VirtualStores.IsEmpty)
			{
				return true;
			}

			// With stores, the split must cover exactly the accepted amount. For example, accepted
			// 3 with stores 1 + 2 enables confirm, and 1 + 1 does not.
			return TotalVStoreQuantity == AcceptedQuantity;
		}
		return false;
	}

	private async Task OnRefuseAsync()
	{
		var result = await NavigationManager
			.NavigateAsync
			<Refusing.CreateOnlineOrderProductRefuseViewModel,
				(long, OnlineOrderGoodEntity, OnlineOrderDocumentStatus),
				bool>((OrderId, ProductEntity, DocumentStatus));

		// The refuse screen's result is passed to whoever awaits this screen. The app then returns
		// straight to the document details.
		CloseCompletionSource.SetResult(result);

		await NavigationManager.CloseToAsync<OnlineOrderDocumentDetailsViewModel>();
	}
}
