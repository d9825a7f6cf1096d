/*
 * Shows a trade document's details for preview and shows a dash in place of empty text fields. It
 * also offers commands for the barcode, buyer profile search, copying the phone and calling the
 * client. The constructor fills creation date, barcode and author, and client name and phone for
 * entities that implement IClientInfoEntity. For sales it also sets VygodaCard and whether the
 * buyer profile is available. The overridden per-type initializers refresh VygodaCard for sales
 * and invoices. Phone actions do nothing when the document has no phone, and buyer profile
 * navigation is enabled by IsBuyerProfileAvailable.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Sales;
using Assistant.Data.Enums.Catalog;
using Assistant.EventArgs;
using Assistant.Extensions;
using Assistant.ViewModel.Documents.Editing;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.Localization.Facades;
using RENRILIO.Extensions;
using Assistant.Resources;
using RENRILIO.ViewModel.Abstract;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace Assistant.ViewModel.Documents.Preview
{
	public class TradeDocumentInfoItemViewModel : TradeDocumentEditInfoItemViewModel
	{
		private readonly BaseTradeDocumentEntity _documentEntity;
		private readonly Action _phoneCopiedAction;
		private readonly IViewModel _parentViewModel;

		private string _vygodaCard;
		private bool _isBuyerProfileAvailable;

		public TradeDocumentInfoItemViewModel(BaseTradeDocumentEntity documentEntity,
			Func<string, Task> showBarcode,
			ILocalizationFacade localizationFacade,
			INavigationManager navigationManager,
			IDialog dialog,
			Action phoneCopiedAction,
			IViewModel parentViewModel,
			long? marketId,
			bool? isBuyerProfileAvailable = null
			) : base(
			documentEntity,
			 localizationFacade,
			 navigationManager,
			 dialog,
			 marketId)
		{
			CreatedAt = documentEntity.DateOfCreation
			.GetFormattedCreationDate(true);
			Barcode = documentEntity.Barcode;
			AuthorName = documentEntity.AuthorName;

			_documentEntity = documentEntity;
			_phoneCopiedAction = phoneCopiedAction;
			_parentViewModel = parentViewModel;

			// Documents without client info leave HasPhoneNumber false, which turns off copying,
			// calling and the phone passed to the buyer profile search.
			if (documentEntity is IClientInfoEntity clientInfoEntity)
			{
				ClientName = clientInfoEntity.ClientName
					.ValueOfDefault("-");
				ClientPhone = clientInfoEntity.ClientPhone
					.ValueOfDefault("-");
				// Checks the raw phone, because ClientPhone holds a dash when the value is missing
				// and would otherwise look present.
				HasPhoneNumber = clientInfoEntity.ClientPhone.NotNullNorEmpty();
			}

			ShowBarcodeCommand = new SafeAsyncCommand(
				() => showBarcode.Invoke(Barcode),
				null,
				false);
			NavigateToSearchBuyerProfileCommand = new SafeAsyncCommand(
				NavigateToSearchBuyerProfileAsync,
				() => IsBuyerProfileAvailable,
				false);
			CopyPhoneNumberCommand = new SafeAsyncCommand(CopyPhoneNumberAsync, null, false);
			CallClientCommand = new SafeCommand(CallClientAsync, null);

			if (documentEntity is SaleEntity saleEntity)
			{
				VygodaCard = saleEntity.JallarixCardNumber.HasValue
					? $"{saleEntity.JallarixCardNumber}"
					: null;

				// With no value passed, IsBuyerProfileAvailable stays false, so the navigation
				// command's can-execute check returns false.
				if (isBuyerProfileAvailable.HasValue)
				{
					IsBuyerProfileAvailable = isBuyerProfileAvailable.Value;
				}
			}
		}

		public string CreatedAt { get; }

		public string Barcode { get; }

		public string AuthorName { get; }

		public string VygodaCard
		{
			// A null or empty card number is shown through ValueOfDefault as a dash.
			get => _vygodaCard.ValueOfDefault("-");
			set => SetProperty(ref _vygodaCard, value);
		}

		public override string AgentTitle
		{
			get => base.AgentTitle.ValueOfDefault("-");
			set => base.AgentTitle = value;
		}

		public override string Edrpou
		{
			get => base.Edrpou.ValueOfDefault("-");
			set => base.Edrpou = value;
		}

		public override string Inn
		{
			get => base.Inn.ValueOfDefault("-");
			set => base.Inn = value;
		}

		public override string PhoneNumber1
		{
			get => base.PhoneNumber1.ValueOfDefault("-");
			set => base.PhoneNumber1 = value;
		}

		public override string PhoneNumber2
		{
			get => base.PhoneNumber2.ValueOfDefault("-");
			set => base.PhoneNumber2 = value;
		}

		public bool IsBuyerProfileAvailable
		{
			get => _isBuyerProfileAvailable;
			// The setter passes a callback that raises CanExecuteChanged on the navigation
			// command, because that command's predicate reads this flag and a bound control would
			// otherwise keep its old enabled state.
			private set => SetProperty(ref _isBuyerProfileAvailable, value, () => ((IRaiseCanExecuteChanged)NavigateToSearchBuyerProfileCommand).RaiseCanExecuteChanged());
		}

		public bool HasPhoneNumber { get; }

		public ISafeAsyncCommand ShowBarcodeCommand { get; }

		public ISafeAsyncCommand NavigateToSearchBuyerProfileCommand { get; }

		public ISafeCommand CallClientCommand { get; }

		public ISafeAsyncCommand CopyPhoneNumberCommand { get; }


		/// <summary>
		/// True only for Sale and Order documents; Invoice and any other type return false.
		/// </summary>
		public bool IsClientInfoDocument
			=> _documentEntity.Type == DocumentType.Sale || _documentEntity.Type == DocumentType.Order;

		protected override void InitializeSalesFields(SaleEntity saleEntity)
		{
			base.InitializeSalesFields(saleEntity);

			VygodaCard = saleEntity.JallarixCardNumber.HasValue
				? $"{saleEntity.JallarixCardNumber}"
				: null;
		}

		protected override void InitializeOrderFields(OrderEntity orderEntity)
		{
			base.InitializeOrderFields(orderEntity);
		}

		protected override void InitializeInvoiceFields(InvoiceEntity invoiceEntity)
		{
			base.InitializeInvoiceFields(invoiceEntity);

			VygodaCard = invoiceEntity.JallarixCardNumber.HasValue
				? $"{invoiceEntity.JallarixCardNumber}"
				: null;
		}

		private async Task NavigateToSearchBuyerProfileAsync()
		{
			// Passes the phone, converted with ToUntrimmedPhoneNumber, only when the document had
			// one; otherwise the search gets null.
			var eventArgs = new FindClientFormEventArgs(_parentViewModel, HasPhoneNumber ? ClientPhone.ToUntrimmedPhoneNumber() : null);
			await NavigationManager.NavigateAsync<Assistant.ViewModel.Crm.ClientForm.Search.FindClientFormViewModel, FindClientFormEventArgs, bool>(eventArgs);
		}

		private async Task CopyPhoneNumberAsync()
		{
			if (!HasPhoneNumber)
			{
				return;
			}

			// Copies the phone as stored in ClientPhone, then runs the action the caller supplied.
			await Clipboard.SetTextAsync(ClientPhone);
			_phoneCopiedAction.Invoke();
		}

		private void CallClientAsync()
		{
			if (!HasPhoneNumber)
			{
				return;
			}

			// On devices without dialer support the call does nothing and shows no message.
			if (PhoneDialer.Default.IsSupported)
			{
				PhoneDialer.Default.Open(ClientPhone);
			}
		}
	}
}
