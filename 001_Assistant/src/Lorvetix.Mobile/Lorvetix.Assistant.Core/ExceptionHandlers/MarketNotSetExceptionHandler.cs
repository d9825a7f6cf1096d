/*
 * Makes the user choose a market after a MarketNotSetException. When the exception carries a
 * closest market it opens the confirm screen, otherwise the selection screen, and it keeps
 * reopening until a market comes back. A static one-slot semaphore shared by all instances lets
 * only one such flow run at a time, so overlapping failures wait their turn.
 */
using System.Threading;
using Assistant.EventArgs;
using Assistant.Exceptions;
using Assistant.ViewModel.Markets;
using RENRILIO.ExceptionHandlers;
using RENRILIO.IoC.Abstract;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.Reporting;
using Microsoft.Extensions.Logging;

namespace Assistant.ExceptionHandlers;

public class MarketNotSetExceptionHandler : ExceptionHandler
{
    private readonly INavigationManager _navigationManager;
    private static readonly SemaphoreSlim SemaphoreSlim = new(1, 1);

    public MarketNotSetExceptionHandler(MarketNotSetException exception) 
        : base(exception)
    {
        _navigationManager = BaseCompositionRoot.Container.Resolve<INavigationManager>();
    }

    public override async void Handle(LogLevel logLevel)
    {
        RenrilioLogger.Trace<MarketNotSetExceptionHandler>(
            new[] { ("logLevel", logLevel.ToString()) },
            Exception,
            nameof(Handle));
        
        await SemaphoreSlim.WaitAsync();
        try
        {
            var selectedMarket = default(Data.Entities.User.MarketEntity);
            var userMarketNotClosestException = Exception as MarketNotSetException;
            // The same args, whose user and closest market may both be null, go to whichever
            // screen opens on every pass.
            var args = new SelectMarketEventArgs(userMarketNotClosestException?.UserEntity, userMarketNotClosestException?.ClosestMarketEntity);
            // Only a non-null result ends the loop. A null answer reopens the screen unless the
            // user already has a market, which is then taken instead.
            while (selectedMarket is null)
            {
                if (userMarketNotClosestException?.ClosestMarketEntity is not null)
                {
                    selectedMarket = await _navigationManager.NavigateAsync<ConfirmClosestMarketViewModel, SelectMarketEventArgs, Data.Entities.User.MarketEntity>(args);
                }
                else
                {
                    selectedMarket = await _navigationManager.NavigateAsync<SelectMarketViewModel, SelectMarketEventArgs, Data.Entities.User.MarketEntity>(args);
                }

                if (selectedMarket is null)
                {
                    if (userMarketNotClosestException?.UserEntity?.MarketEntity is not null)
                    {
                        selectedMarket = userMarketNotClosestException?.UserEntity?.MarketEntity;
                    }
                }
            }
        }
        finally
        {
            SemaphoreSlim.Release();
        }
    }
}
