/*
 * Runs a location search page: text typed into SearchController triggers SearchAsync, results fill
 * Locations, and choosing an item closes the page returning that item's entity. The page gets its
 * starting search text in Prepare. ViewModelState shows Refreshing while a request runs, and
 * errors are reported in a dialog rather than thrown.
 */
using System.Linq;
using System.Threading;
using Assistant.Collections;
using Assistant.Common;
using Assistant.Data.Entities.Crm.ClientForm;
using Assistant.Exceptions;
using Assistant.Managers.ClientForm;
using Assistant.ViewModel.Crm.ClientForm.Items;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.Exceptions;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Crm.ClientForm.Location;

public class SelectClientLocationViewModel : PageViewModel<string?, ClientFormLocationEntity>
{
    private readonly IClientFormManager _clientFormManager;
    private readonly IDialog _dialog;

    public SelectClientLocationViewModel(IClientFormManager clientFormManager, IDialog dialog)
    {
        _clientFormManager = clientFormManager;
        _dialog = dialog;
        Locations = new SafeObservableCollection<ClientLocationItemViewModel>();
        SelectLocationCommand = new SafeAsyncCommand<ClientLocationItemViewModel>(OnLocationSelected);
        // SearchAsync is handed to the controller as its search callback along with a cancellation
        // token.
        SearchController = new SearchController(SearchAsync);
    }

    public SearchController SearchController { get; }

    public ISafeAsyncCommand<ClientLocationItemViewModel> SelectLocationCommand { get; }

    public SafeObservableCollection<ClientLocationItemViewModel> Locations { get; }

    public override void Prepare(string? parameter)
    {
       // Dots and commas are removed before searching, e.g. "Main St., 5" becomes "Main St 5"; a
       // null parameter stays null.
       SearchController.SearchString = parameter?.Replace(".", string.Empty)
            .Replace(",", string.Empty);
    }

    private async Task SearchAsync(string? search, CancellationToken cancellationToken)
    {
        // When the current text does not qualify as a filter, the list is emptied without calling
        // the server.
        if (!SearchController.IsFilterApplicable)
        {
            await Locations.ClearAsync();
            return;
        }

        ViewModelState = RENRILIO.ViewModel.ViewModelState.Refreshing;

        try
        {
            // Queries with the controller's current SearchString, not the search argument.
            var clientForms = await _clientFormManager.GetLocationsAsync(SearchController.SearchString);
            // A cancelled search returns without touching Locations.
            if (cancellationToken.IsCancellationRequested)
                return;
            var items = clientForms.Select(entity =>
                new ClientLocationItemViewModel(entity)).ToList();

            // Checked again because the search text may have changed while the request was
            // awaited.
            if (!SearchController.IsFilterApplicable)
            {
                await Locations.ClearAsync();
                return;
            }

            await Locations.ReplaceWithAsync(items);
        }
        catch (CrmUserClientLocationException ex)
        {
            // Location errors show their own message; API and not-found errors show the generic
            // unknown-error text.
            await HandleAndShowDialogAsync(ex);
        }
        catch (ApiException ex)
        {
            await HandleAndShowDialogAsync(ex, Resources.Strings.UnknownExceptionErrorText);
        }
        catch (RENRILIO.Exceptions.NotFoundException ex)
        {
            await HandleAndShowDialogAsync(ex, Resources.Strings.UnknownExceptionErrorText);
        }
        finally
        {
            // Skipped for a cancelled search, so ViewModelState is left as it is rather than reset
            // to Default.
            if (!cancellationToken.IsCancellationRequested)
                ViewModelState = RENRILIO.ViewModel.ViewModelState.Default;
        }
    }

    private async Task OnLocationSelected(ClientLocationItemViewModel itemViewModel)
    {
        await NavigationManager.CloseAsync(this, itemViewModel.Entity);
    }

    private async Task HandleAndShowDialogAsync(System.Exception exception, string? messageTextToDisplay = null)
    {
        // State is reset first, so the spinner is gone before the dialog opens.
        ViewModelState = RENRILIO.ViewModel.ViewModelState.Default;
        exception.Handle();

        await Task.Delay(100);

        await _dialog.ShowAsync(Resources.Strings.ErrorTitle,
            messageTextToDisplay ?? exception.Message, "Ок");
    }
}
