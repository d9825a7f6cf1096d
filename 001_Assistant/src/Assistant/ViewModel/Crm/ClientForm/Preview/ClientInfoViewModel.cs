/*
 * Shows a customer's card details as label and value rows on page index 0 of the client view.
 * Prepare takes the customer, or only a phone number when no customer is given; InitializeAsync
 * fetches the missing customer by that phone, then builds the rows from it. Barcode reads straight
 * from the held customer and is null until one is present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Converters;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Data.Entities.Customers;
using Assistant.EventArgs;
using Assistant.ViewModel.Crm.ClientForm.Abstract;
using Assistant.ViewModel.Items;
using Assistant.Extensions;
using Assistant.Managers.Customers;

namespace Assistant.ViewModel.Crm.ClientForm.Preview;
public class ClientInfoViewModel : ClientFormChildViewModel
{
    private readonly ICustomersManager _customersManager;

    public ClientInfoViewModel(ICustomersManager customersManager) : this(customersManager, default)
    {
    }

    public ClientInfoViewModel(ICustomersManager customersManager, Func<int> getActivePageIndexFunc) : base(getActivePageIndexFunc)
    {
        _customersManager = customersManager;
        InfoCollection = new SafeObservableCollection<InfoItemViewModel>();
    }

    public string? Barcode => _customerBioEntity?.BonusCardBarcode;

    public SafeObservableCollection<InfoItemViewModel> InfoCollection { get; }

    public override void Prepare(ClientFormEventArgs args)
    {
        _customerBioEntity = args.Customer;
        // The customer's phone wins; the client form's PhoneWork is used only when no customer
        // came with the arguments.
        _phone = _customerBioEntity?.PhoneNumber ?? args?.ClientForm?.PhoneWork;
    }

    protected override async Task InitializeAsync()
    {
        try
        {
            // Because this return sits inside the try, the finally still runs and sets
            // ViewModelState to Default.
            if (ActivePage != 0)
                return;

            ViewModelState = RENRILIO.ViewModel.ViewModelState.Refreshing;

            await base.InitializeAsync();

            // Fetches only when Prepare had no customer, so a supplied customer is shown without a
            // server call.
            if (_customerBioEntity is null)
            {
                _customerBioEntity = await _customersManager.GetCustomerByPhoneNumberAsync(_phone);
            }

            // The iterator is lazy, so ToArray builds all eight rows before the collection is
            // replaced in one step.
            await InfoCollection.ReplaceWithAsync(GetInfoItems().ToArray());
            await RaiseAllPropertiesChanged();
        }
        finally
        {
            ViewModelState = RENRILIO.ViewModel.ViewModelState.Default;
        }
    }

    private IEnumerable<InfoItemViewModel> GetInfoItems()
    {
        yield return new(Resources.Strings.ClientCardNumberString, _customerBioEntity.BonusCardNumber);
        yield return new(Resources.Strings.ClientInitialsString, $"{_customerBioEntity.Surname} {_customerBioEntity.Name} {_customerBioEntity.Patronymic}");
        yield return new(Resources.Strings.ClientBonusSummaryString, _customerBioEntity.BonusObtainedTotal.ToString());
        yield return new(Resources.Strings.ClientBonusAvailableString, _customerBioEntity.BonusObtainedAvailable.ToString());
        // Formatted as day, month and four-digit year, separated by dots.
        yield return new(Resources.Strings.ClientCardDateString, NullableDateTimeOffsetToStringConverter.Convert(_customerBioEntity.Expired, "dd.MM.yyyy"));
        // A deleted card is labelled not active; any other card is labelled active.
        yield return new(Resources.Strings.ClientCardStatusString,
            _customerBioEntity.IsCardDeleted
                ? Resources.Strings.NotActiveString
                : Resources.Strings.ActiveString);
        // The balance amount is shown formatted as a price.
        yield return new(Resources.Strings.ClientAmountOfPurchasesString, _customerBioEntity.BallanceAmountNds.ToPriceFormattedString());
        yield return new(Resources.Strings.ClientCardTypeString, _customerBioEntity.CardTypeName);
    }

    private CustomerBioEntity? _customerBioEntity;
    private string? _phone;
}
