/*
 * Localizable item base that fixes an item's Id and DeleteTitle at construction.
 */
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.Abstract
{
    public abstract class RemovableItemViewModel : MvxLocalizableItemViewModel, IRemovableItemViewModel
    {
        protected RemovableItemViewModel(ILocalizationFacade localizationFacade, long id, string name) 
            : base(localizationFacade)
        {
            Id = id;
            // The name passed in is kept as the title used when deleting the item.
            DeleteTitle = name;
        }

        public long Id { get; }

        public string DeleteTitle { get; }
    }
}
