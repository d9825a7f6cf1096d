/*
 * Shows one proposed market to the user and either saves it as the user's market or hands off to
 * the full market list. Prepare stores the market and user from the navigation argument and
 * notifies bindings about Name and IsUserHasPreviousMarket. Confirming saves the market id,
 * publishes a MarketChangedMessage with the old and new ids, and closes with the market as the
 * result. Closing without confirming returns the proposed market when the user already has one;
 * otherwise it opens SelectMarketViewModel and returns whatever that page produces.
 */
using System.Threading.Tasks;
using Assistant.Data.Entities.User;
using Assistant.EventArgs;
using Assistant.Managers;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Markets;

public class ConfirmClosestMarketViewModel : PageViewModel<SelectMarketEventArgs, MarketEntity>
{
    private readonly IUserContext _userContext;
    private MarketEntity? _marketEntity;
    private UserEntity? _userEntity;
    
    public ConfirmClosestMarketViewModel(IUserContext userContext)
    {
        _userContext = userContext;
        ConfirmMarketCommand = new SafeAsyncCommand(ConfirmMarketAsync);
    }

    public string? Name => _marketEntity?.Name;

    public bool IsUserHasPreviousMarket { get; private set; }

    public ISafeAsyncCommand ConfirmMarketCommand { get; }

    public override void Prepare(SelectMarketEventArgs parameter)
    {
        _marketEntity = parameter.MarketEntity;
        _userEntity = parameter.UserEntity;
        IsUserHasPreviousMarket = _userEntity?.MarketEntity is not null;
        // IsUserHasPreviousMarket is a plain auto-property and Name is computed, so these two
        // notifications are what refresh the bound values after Prepare.
        RaisePropertyChanged(nameof(IsUserHasPreviousMarket));
        RaisePropertyChanged(nameof(Name));
    }

    protected override async Task CloseAsync()
    {
        ViewModelState = ViewModelState.Closing;
        
        try
        {
            // A user who already has a market may simply dismiss, and the proposed market is
            // passed back as the result.
            if (_userEntity?.MarketEntity is not null)
            {
                await Task.Delay(100);
                await NavigationManager.CloseAsync(this, _marketEntity!);
            }
            else
            {
                // A user with no market cannot just dismiss: the select page opens with the same
                // user and market, and its result replaces _marketEntity before this page closes
                // with it.
                var args = new SelectMarketEventArgs(_userEntity!, _marketEntity!);
                
                _marketEntity = await NavigationManager.NavigateAsync<SelectMarketViewModel, SelectMarketEventArgs, MarketEntity>(args);
                await Task.Delay(100);
                await NavigationManager.CloseAsync(this, _marketEntity!);
            }
        }
        finally
        {
            ViewModelState = ViewModelState.Closed;
        }
    }

    private async Task ConfirmMarketAsync()
    {
        // With no market to confirm, the page closes with a null result and nothing is saved or
        // published.
        if (_marketEntity is null)
        {
            await NavigationManager.CloseAsync(this, default(MarketEntity));
            return;
        }
        
        await _userContext.UpdateMarketAndDeviceIdAsync(_marketEntity.Id);
        
        // The previous id comes from the user captured in Prepare, so it is null for a user who
        // had no market.
        var message = new Messages.MarketChangedMessage(this, _userEntity?.MarketId, _marketEntity.Id, _marketEntity.Name);
        Messenger!.Publish(message);
        
        await NavigationManager.CloseAsync(this, _marketEntity);
    }
}
