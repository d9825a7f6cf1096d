/*
 * Adds ActionTitle to the removable item base; id and name pass through to become Id and
 * DeleteTitle.
 */
using Assistant.Facades.Observable;
using RENRILIO.Localization.Facades;

namespace Assistant.ViewModel.Abstract
{
    public abstract class ObservableItemViewModel : RemovableItemViewModel, IObservableItemViewModel
    {
        protected ObservableItemViewModel(ILocalizationFacade localizationFacade, long id, string name) 
            : base(localizationFacade, id, name) { }

        public string ActionTitle { get; }
    }
}
