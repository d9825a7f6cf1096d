/*
 * Wraps a badge for display, with an image flag and an upper-cased title.
 */
using Assistant.Data.Enums;
using Assistant.Extensions;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel
{
    public class BadgeItemViewModel : MvxLocalizableItemViewModel
    {
        public BadgeItemViewModel(Badges badge, ILocalizationFacade localizationFacade, bool canHaveImage = true, string title = null) : base(localizationFacade)
        {
            Badge = badge;
            CanHaveImage = canHaveImage;
            // An explicit title wins; otherwise the badge description is used. Either way ToUpper
            // applies current-culture rules, so the title "new" becomes "NEW".
            Title = (title ?? Badge.GetDescription(false, true)).ToUpper();
        }

        public Badges Badge { get; }

        public bool CanHaveImage { get; }

        public string Title { get; }        
    }
}
