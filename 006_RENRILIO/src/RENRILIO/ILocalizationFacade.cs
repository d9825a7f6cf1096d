using System.Collections.Generic;
using System.Resources;

namespace RENRILIO.Localization.Facades
{
    public interface ILocalizationFacade
    {
        /// <summary>
        /// ResourceManager looks up resource strings by name for a given culture.
        /// </summary>
        ResourceManager ResourceManager { get; }

        string GetCurrentLanguage();

        void SetCurrentLanguage(string language);

        IEnumerable<string> GetSupportedCultures();
    }
}
