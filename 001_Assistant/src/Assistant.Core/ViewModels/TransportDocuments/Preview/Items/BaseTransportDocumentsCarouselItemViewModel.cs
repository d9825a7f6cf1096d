/*
 * Holds what every transport-document carousel page shares: a typed Items collection that
 * subclasses fill, a bindable PageIndex, an optional title flag and an optional action command.
 * CanPerformAction pairs the isActionAllowed flag with the presence of a command. The SectionTitle
 * header is left to each subclass.
 */
using Assistant.Collections;
using Assistant.ViewModel.Abstract;
using RENRILIO.Commands;
using RENRILIO.Localization.Facades;
using RENRILIO.Localization.ViewModels;
using RENRILIO.ViewModel;
using System;
using System.Threading.Tasks;

namespace Assistant.ViewModel.TransportDocuments.Preview.Items
{
    public abstract class BaseTransportDocumentsCarouselItemViewModel<TCarouselItemViewModel> : MvxLocalizableItemViewModel
        where TCarouselItemViewModel : MvxItemViewModel
    {
        /// <summary>
        /// Has no effect by itself: CanPerformAction also needs an action to have been supplied.
        /// </summary>
        private readonly bool _isActionAllowed;

        private int _pageIndex;

        public BaseTransportDocumentsCarouselItemViewModel(ILocalizationFacade localizationFacade,
            Func<Task> action = null,
            bool hasTitle = true,
            bool isActionAllowed = false)
            : base(localizationFacade)
        {
            _isActionAllowed = isActionAllowed;

            // When no action is given, ActionCommand stays null, so bindings and callers must
            // expect null.
            if (action != null)
            {
                // The delegate is wrapped, so the action runs when the command executes and not at
                // construction.
                ActionCommand = new SafeAsyncCommand(async () => await action());
            }

            // Starts empty; subclass constructors or setters fill it through ReplaceWith.
            Items = new SafeObservableCollection<TCarouselItemViewModel>();
            HasTitle = hasTitle;
        }

        /// <summary>
        /// Порядковый номер страницы в карусели
        /// </summary>
        public int PageIndex
        {
            get => _pageIndex;
            // SetProperty stores the value and raises the change notification for the carousel
            // binding.
            set => SetProperty(ref _pageIndex, value);
        }

        public SafeObservableCollection<TCarouselItemViewModel> Items { get; }

        public ISafeAsyncCommand ActionCommand { get; private set; }

        public bool HasTitle { get; }

        /// <summary>
        /// True only when both are set. For example, isActionAllowed true with a null action gives
        /// false.
        /// </summary>
        public bool CanPerformAction => _isActionAllowed && ActionCommand != null;

        /// <summary>
        /// Название секции (документы/обслуживание)
        /// </summary>
        public abstract string SectionTitle { get; }
    }
}
