/*
 * Base class for the titled rows of the order info sections. It stores the title and keeps the
 * localization facade available to subclasses.
 */
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.OnlineOrders.Preview.Items
{
    public class SectionItemViewModel : MvxLocalizableItemViewModel
    {
        /// <summary>
        /// Subclasses without a heading pass string.Empty as the title.
        /// </summary>
        public SectionItemViewModel(string title, ILocalizationFacade localizationFacade) : base(localizationFacade)
        {
            Title = title;
            LocalizationFacade = localizationFacade;
        }

        public string Title { get; }

        protected ILocalizationFacade LocalizationFacade { get; }
    }
}
