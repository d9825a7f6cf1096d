/*
 * A messenger message carrying the newly applied UI culture, published by the localization facade
 * after it switches CultureInfo.CurrentUICulture.
 */
using RENRILIO.Messengers.Messages;
using System.Globalization;

namespace RENRILIO.Localization.Messages
{
    public class LanguageChangedMessage : Message
    {
        public LanguageChangedMessage(object sender, CultureInfo culture)
            : base(sender)
        {
            this.Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
