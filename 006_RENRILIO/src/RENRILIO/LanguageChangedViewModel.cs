using RENRILIO.Extensions;
using RENRILIO.Localization.Messages;
using RENRILIO.ViewModel;
using RENRILIO.ViewModel.Abstract;
using System;
using System.Resources;

namespace RENRILIO.Localization.ViewModels
{
    /// <summary>
    /// The subscription lives as long as this view model and is released when Disposables is
    /// disposed.
    /// </summary>
    public abstract class LanguageChangedAwareViewModel : PageViewModel
    {
        public LanguageChangedAwareViewModel()
        {
            this.Messenger.Subscribe<LanguageChangedMessage>(this.OnLanguageChanged)
                .DisposeWith(this.Disposables);
        }

        /// <summary>
        /// Overrides should call the base so bindings on ResourceManager re-read their values for
        /// the new culture.
        /// </summary>
        protected virtual void OnLanguageChanged(LanguageChangedMessage languageChangedMessage)
        {
            // NOTE: This is a hack in order to change the ResourceManager binding for all subclasses,
            // so that subclasses can use the appropriate localization values.
            this.RaisePropertyChanged(() => this.ResourceManager);
        }
    }

    public abstract class LanguageChangedAwareViewModel<TParameter> : LanguageChangedAwareViewModel, IViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }
}
