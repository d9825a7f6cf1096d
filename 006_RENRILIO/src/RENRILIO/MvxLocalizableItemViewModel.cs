/*
 * An item view model that reads its ResourceManager from the localization facade on every access,
 * so it follows whatever manager the facade currently returns; OnLanguageChanged is an empty hook
 * for subclasses.
 */
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.Messages;
using RENRILIO.ViewModel;
using System.Resources;

namespace RENRILIO.Localization.ViewModels
{
    public abstract class MvxLocalizableItemViewModel : MvxItemViewModel, IResourceOwner
    {
        private readonly ILocalizationFacade localizationFacade;

        protected MvxLocalizableItemViewModel(ILocalizationFacade localizationFacade)
        {
            this.localizationFacade = localizationFacade;
        }

        public ResourceManager ResourceManager => this.localizationFacade.ResourceManager;

        public virtual void OnLanguageChanged()
        {
        }
    }
}
