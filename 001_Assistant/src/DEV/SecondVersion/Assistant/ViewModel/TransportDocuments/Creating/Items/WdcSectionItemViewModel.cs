/*
 * Holds the goods loaded for a set of WDC document ids and lets the user edit them on a separate
 * screen. GetWdcsCommand fetches the goods through the services manager, or clears the list when
 * the ids are null or empty, and then raises HasEmptyWdcs, HasWdcs and EmptyGoods. EditWdcsCommand
 * navigates with the current list. When a result comes back, it replaces the list and publishes
 * ServiceDocumentsWdcUpdatedMessage through the messenger. EmptyGoods is rebuilt on every read
 * from the goods whose WDC properties are incomplete.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Extensions;
using Assistant.Managers;
using Assistant.Messages.Services;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.Messengers;
using RENRILIO.MVVM.Navigation.Managers;

namespace Assistant.ViewModel.TransportDocuments.Creating.Items
{
    public class WdcSectionItemViewModel : MvxLocalizableItemViewModel
    {
        private readonly ITransportServicesManager _servicesManager;
        private readonly INavigationManager _navigationManager;
        private readonly IMessenger _messenger;

        /// <summary>
        /// The list stays null until goods are loaded and is set back to null when a load gets no
        /// ids.
        /// </summary>
        private List<ServicesWdcEntity> _allGoods;

        public WdcSectionItemViewModel(
            ITransportServicesManager servicesManager,
            IMessenger messenger,
            INavigationManager navigationManager,
            ILocalizationFacade localizationFacade) : base(localizationFacade)
        {
            _servicesManager = servicesManager;
            _navigationManager = navigationManager;
            _messenger = messenger;
            EditWdcsCommand = new SafeAsyncCommand(EditWdcsAsync, CanEditWdcs);
            GetWdcsCommand = new SafeAsyncCommand<long[]>(GetGoodsAsync);
        }

        public ISafeAsyncCommand EditWdcsCommand { get; }
        public ISafeAsyncCommand<long[]> GetWdcsCommand { get; }

        public bool HasWdcs => _allGoods.IsNotEmpty();

        /// <summary>
        /// The null check is needed because EmptyGoods returns null while no goods are loaded.
        /// </summary>
        public bool HasEmptyWdcs => EmptyGoods != null && EmptyGoods.IsNotEmpty();
        
        public List<ServicesWdcEntity> EmptyGoods => _allGoods?.Where(good => good.GetHasEmptyWdcProperties()).ToList();
        
        public IReadOnlyList<ServicesWdcEntity> AllGoods => _allGoods;

        private async Task EditWdcsAsync()
        {
            // With nothing loaded there is nothing to edit, so no navigation happens.
            if (_allGoods is null || _allGoods.IsEmpty())
                return;

            var result = await _navigationManager
                .NavigateAsync<TransportDocumentsEditWdcsViewModel, IEnumerable<ServicesWdcEntity>,
                    IEnumerable<ServicesWdcEntity>>(_allGoods);
            // A null result leaves the list unchanged and publishes no message.
            if (result != null)
            {
                _allGoods = result.ToList();
                RaiseInfoPropertyChanged();
                await RaisePropertyChanged(nameof(HasEmptyWdcs));
            }
        }

        private bool CanEditWdcs() =>
            HasWdcs;

        private async Task GetGoodsAsync(long[] wdcDocumentsIds)
        {
            if (wdcDocumentsIds?.IsNotEmpty() == true)
            {
                var goodsList = await _servicesManager.GetWdcAsync(wdcDocumentsIds);
                _allGoods = goodsList.ToList();
            }
            else
            {
                _allGoods = null;
            }

            // After a load all three properties are raised, but after an edit only HasEmptyWdcs
            // is, so views bound to EmptyGoods keep their earlier list until the next load.
            await RaisePropertyChanged(nameof(HasEmptyWdcs));
            await RaisePropertyChanged(nameof(HasWdcs));
            await RaisePropertyChanged(nameof(EmptyGoods));
        }

        private void RaiseInfoPropertyChanged()
        {
            var message = new ServiceDocumentsWdcUpdatedMessage(this);
            _messenger.Publish(message);
        }
    }
}
