/*
 * Keeps the Accept-Language default header of the inherited REST client in step with the app
 * language. The header starts as "uk". The constructor subscribes to LanguageChangedMessage, and
 * each message rewrites the header. Dispose ends that subscription.
 */
using System;

using RENRILIO.Localization.Messages;
using RENRILIO.Messengers;

namespace RENRILIO.Rest
{
    public abstract class RenrilioLocalizableRestService : RenrilioRestService, IDisposable
    {
        IDisposable subscriptionToken;

        protected RenrilioLocalizableRestService()
        {
            // AcceptLanguageHeader is virtual and is read here, so a subclass override runs before
            // the subclass constructor body.
            AddOrOverrideDefaultRequestHeader(AcceptLanguageHeader, "uk");
            SubscribeOnLanguageChanged();
        }

        protected virtual string AcceptLanguageHeader => "Accept-Language";

        public void Dispose()
        {
            subscriptionToken?.Dispose();
            subscriptionToken = null;
        }

        protected void AddOrOverrideDefaultRequestHeader(string header, string value)
        {
            // HttpHeaders.Add appends rather than replaces, so the old value is removed first to
            // keep a single value.
            if (RestClient.DefaultRequestHeaders.Contains(header))
                RestClient.DefaultRequestHeaders.Remove(header);

            RestClient.DefaultRequestHeaders.Add(header, value);
        }

        private void SubscribeOnLanguageChanged()
        {
            // Resolved from the static composition root, so the container must already be built
            // when any subclass is constructed.
            var messenger = IoC.Abstract.BaseCompositionRoot.Container.Resolve<IMessenger>();
            subscriptionToken = messenger.Subscribe<LanguageChangedMessage>(OnLanguageChanged);
        }

        private void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
        {
            // TwoLetterISOLanguageName turns a culture such as en-US into "en".
            AddOrOverrideDefaultRequestHeader(AcceptLanguageHeader, languageChangedMessage.Culture.TwoLetterISOLanguageName);
        }
    }
}
