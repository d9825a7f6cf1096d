/*
 * Shows a carousel page of service cost rows under a fixed section title. The constructor only
 * stores the services, so Items stays empty until the Services setter is assigned. The setter then
 * replaces Items with one ServiceItemViewModel per entity.
 */
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Services;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Assistant.Resources;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public class ServiceDocumentsCarouselItemViewModel : BaseTransportDocumentsCarouselItemViewModel<ServiceItemViewModel>
    {
        private readonly ILocalizationFacade _localizationFacade;
        private IEnumerable<CostOfServiceItemEntity> _services;

        /// <summary>
        /// No action is passed to the base, so ActionCommand is null and CanPerformAction is false.
        /// </summary>
        public ServiceDocumentsCarouselItemViewModel(IEnumerable<CostOfServiceItemEntity> services, ILocalizationFacade localizationFacade, bool hasTitle = true)
            : base(localizationFacade, hasTitle: hasTitle)
        {
            _services = services;
            _localizationFacade = localizationFacade;
        }

        public override string SectionTitle { get { return Strings.TransportCostOfServicesTitle; } }

        public IEnumerable<CostOfServiceItemEntity> Services
        {
            get => _services;
            set
            {
                _services = value;

                // Assigning null makes Select throw ArgumentNullException. The field has already
                // been overwritten at that point, while Items keeps its old contents.
                var items = _services.Select(item => new ServiceItemViewModel(item, _localizationFacade));

                Items.ReplaceWith(items);
            }
        }
    }
}
