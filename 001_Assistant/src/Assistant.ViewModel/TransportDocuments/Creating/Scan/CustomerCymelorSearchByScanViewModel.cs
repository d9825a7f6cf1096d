/*
 * Turns a scanned card code into a customer. OnNumberEnteredFromScanAsync overrides the base scan
 * hook: it looks the customer up by the code and closes the screen, handing the customer to the
 * caller awaiting NavigateAsync, such as CustomerAgentSectionViewModel. A not-found result is
 * handled here with a dialog instead of closing.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.Customers;
using Assistant.Data.Entities.Scanner;
using Assistant.Exceptions;
using Assistant.Extensions;
using Assistant.Handlers.DeepLinks;
using Assistant.Managers.Customers;
using Assistant.Managers.Scanner;
using Assistant.Resources;
using Assistant.ViewModel.Abstract;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Dialog;
using RENRILIO.Platform;
using RENRILIO.ViewModel.Abstract;
using RENRILIO.Extensions;

namespace Assistant.ViewModel.TransportDocuments.Creating.Scan;

/// <summary>
/// Экран сканирования штрихкодов клиентских карт Выгода для получения информации о клиенте c сервера.
/// </summary>
public class CustomerCymelorSearchByScanViewModel : BaseSearchByScanViewModel<CustomerBioEntity>
{
    private readonly ICustomersManager _customersManager;

    public CustomerCymelorSearchByScanViewModel(
        ICustomersManager customersManager,
        IDeviceInfo deviceInfo,
        IDialog dialog,
        IOnUiThreadRunner onUiThreadRunner,
        IScannerManager scannerManager,
        IDeepLinksHandler deepLinksHandler)
        : base(deviceInfo, dialog, onUiThreadRunner, scannerManager, deepLinksHandler)
    {
        _customersManager = customersManager;
    }

    public override string ErrorMessage => Strings.NotFound;

    public override string Title => Strings.TransportDocumentsCustomerSearchTitle;

    protected override async Task OnNumberEnteredFromScanAsync(ScanResultEntity scanResultEntity)
    {
        try
        {
            var customer = await _customersManager.GetCustomerByCymelorNumberAync(scanResultEntity.Code);

            // Closing with the customer makes it the navigation result returned to the opener.
            await NavigationManager.CloseAsync<CustomerBioEntity>(this, customer);
        }
        catch (ApiResourceNotFoundException e)
        {
            // The exception is handled and shown in a dialog, and this method does not close the
            // screen; other exceptions are not caught here.
            e.Handle();
            await Dialog.ShowAsync(Strings.ErrorTitle, e.Message, "Ок");
        }
    }
}
