/*
 * Saves the chosen language in MAUI Preferences, applies it as the current UI culture and
 * broadcasts a LanguageChangedMessage. InitAppCulture is the startup entry point: it reuses a
 * saved language or picks one from the supported list. SetCurrentLanguage handles later switches.
 * Subclasses supply the ResourceManager, the supported culture codes and a hook that runs after
 * the culture changes but before the message goes out.
 */
using RENRILIO.Extensions;
using RENRILIO.Localization.Messages;
using RENRILIO.Messengers;
using Microsoft.Maui.Storage;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace RENRILIO.Localization.Facades
{
    public abstract class LocalizationFacadeBase : ILocalizationFacade
    {
        private readonly IMessenger messenger;
        private string currentLanguage;

        protected LocalizationFacadeBase(IMessenger messenger)
        {
            this.messenger = messenger;
        }

        public abstract ResourceManager ResourceManager { get; }

        public string GetCurrentLanguage()
        {
            // Returns null when nothing has been saved yet, and also refreshes the cached field as
            // a side effect.
            this.currentLanguage = Preferences.Get(Constants.CurrentLanguageKey, null);
            return this.currentLanguage;
        }

        public void SetCurrentLanguage(string language)
        {
            Preferences.Set(Constants.CurrentLanguageKey, language);
            this.SetCultureDependentData(language);
        }

        public void InitAppCulture()
        {
            this.currentLanguage = this.GetCurrentLanguage();
            if (this.currentLanguage.IsEmpty())
            {
                this.currentLanguage = this.GetStartupCulture();
                // On a first start the picked language is both saved and applied, so the next
                // launch takes the saved branch below.
                this.SetCurrentLanguage(this.currentLanguage);
                return;
            }

            this.SetCultureDependentData(this.currentLanguage);
        }

        public abstract IEnumerable<string> GetSupportedCultures();

        protected abstract void OnCultureChanged(CultureInfo newCultureInfo);

        private string GetStartupCulture()
        {
            var supportedCultures = this.GetSupportedCultures().ToList();
            if (supportedCultures.IsEmpty())
            {
                return Constants.UkrainianCultureTwoLetterIsoName;
            }

            var currentCultureTwoLettersISOLanguageName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Example: a device UI culture of ru-RU gives ru, which is kept only if it is listed
            // as supported; otherwise the result is uk.
            var startupCulture = supportedCultures.Contains(currentCultureTwoLettersISOLanguageName)
                ? currentCultureTwoLettersISOLanguageName
                : Constants.UkrainianCultureTwoLetterIsoName;

            return startupCulture;
        }

        private void SetCultureDependentData(string language)
        {
            var culture = new CultureInfo(language);
            CultureInfo.CurrentUICulture = culture;

            this.OnCultureChanged(culture);
            this.messenger.Publish(new LanguageChangedMessage(this, culture));
        }
    }
}
