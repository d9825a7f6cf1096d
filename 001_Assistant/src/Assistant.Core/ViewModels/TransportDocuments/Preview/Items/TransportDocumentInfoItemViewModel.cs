/*
 * Shows the header of a transport document: composite state, barcode, creator, formatted creation
 * time and online status. Everything is read from the ServicesDocumentEntity on access, except the
 * state, which is fixed at construction. Tapping the barcode opens a full-screen barcode view with
 * the barcode string.
 */
using Assistant.Extensions;
using Assistant.ViewModel.More;
using Assistant.Data.Entities.Documents.Services;
using Assistant.Data.Enums.Catalog;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.MVVM.Navigation.Managers;
using System.Threading.Tasks;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class TransportDocumentInfoItemViewModel : MvxLocalizableItemViewModel
    {
        private readonly ServicesDocumentEntity _entity;
        private readonly DocumentCompositeState _state;
        private readonly INavigationManager _navigationManager;

        public TransportDocumentInfoItemViewModel(ServicesDocumentEntity entity,
            DocumentCompositeState state,
            ILocalizationFacade localizationFacade,
            INavigationManager navigationManager)
            : base(localizationFacade)
        {
            _entity = entity;
            _state = state;
            _navigationManager = navigationManager;

            // Created once; the barcode it passes is read when the command executes, not when it
            // is created.
            OpenBarcodeCommand = new SafeAsyncCommand(OpenBarcodeAsync);
        }

        /// <summary>
        /// Состояние заказа
        /// </summary>
        public DocumentCompositeState State => _state;

        /// <summary>
        /// Номер заказа
        /// </summary>
        public string Barcode => _entity.DocBarcode;

        /// <summary>
        /// ФИО создателя
        /// </summary>
        public string CreatorFullName => _entity.CreatedPerson;

        /// <summary>
        /// Время создания ТПО
        /// </summary>
        public string CreationDateTime => _entity.DateOfCreation.GetFormattedCreationDate(true);

        /// <summary>
        /// Статус заказа
        /// </summary>
        public string OnlineStatus => _entity.Online.StateName.ValueOfDefault();

        /// <summary>
        /// Команда по нажатию на баркод
        /// </summary>
        public ISafeAsyncCommand OpenBarcodeCommand { get; }

        private Task OpenBarcodeAsync()
        {
            // Sends the current Barcode value, the entity's DocBarcode, as the navigation
            // parameter.
            return _navigationManager.NavigateAsync<FullScreenBarcodeViewModel, string>(Barcode);
        }
    }
}
