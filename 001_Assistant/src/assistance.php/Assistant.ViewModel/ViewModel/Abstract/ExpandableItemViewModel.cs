/*
 * Base for localizable item view models that can be expanded or collapsed. The toggle command
 * flips IsExpanded, and each real change runs the overridable OnExpandStateChanged hook.
 */
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;

namespace Assistant.ViewModel.Abstract
{
    public abstract class ExpandableItemViewModel : MvxLocalizableItemViewModel, IExpandableItemViewModel
    {
        private bool _isExpanded;

        public ExpandableItemViewModel(ILocalizationFacade localizationFacade, bool isExpanded = false)
            : base(localizationFacade)
        {
            // This goes through the property setter, so passing true can run a derived class's
            // OnExpandStateChanged before that class's constructor body has run.
            IsExpanded = isExpanded;
            
            ToggleExpandedCommand = new SafeCommand(
                () =>
                {
                    IsExpanded = !IsExpanded;
                });
        }

        public abstract string PropertyName { get; }

        public bool IsExpanded
        {
            get => _isExpanded;
            // The hook is passed to SetProperty, so it runs after the field has changed.
            set => SetProperty(ref _isExpanded, value, OnExpandStateChanged);
        }

        public ISafeCommand ToggleExpandedCommand { get; }

        protected virtual void OnExpandStateChanged() { }
    }
}
