/*
 * Paginated list of removable document items with sorting, filtering and an empty-state action.
 * Subclasses obtain new sort and filter states through the abstract result methods. A result that
 * differs from the current one replaces it and runs ReloadCommand. Both states are saved to and
 * restored from the bundle. IsCustomFilterApplied picks the empty-state button title and action
 * (open the filter, or switch to the scan tab), and whenever sorting cannot run the sort order is
 * reset to its default.
 */
using System.Windows.Input;
using Assistant.Collections;
using Assistant.Data.Application.Tabs;
using Assistant.Data.Entities.Documents;
using Assistant.EventArgs;
using Assistant.Facades.Observable;
using Assistant.Messages;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.ContextActions;
using Assistant.ViewModel.Abstract.Documents.Filtering;
using Assistant.ViewModel.Abstract.Documents.Sorting;
using RENRILIO.Commands;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using MvvmCross.ViewModels;

namespace Assistant.ViewModel.Abstract
{
    public abstract class RemovableDocumentsPaginatedViewModel<TEntity, TObservableItemsFacade,
            TFilteringStateViewModel, TSortStateViewModel, TItemViewModel, 
            TRemovableItemViewModel, TActionType> :
        ChildWithRemovableItemsPaginatedViewModel<TEntity, TObservableItemsFacade, TItemViewModel, TRemovableItemViewModel>
        where TEntity : class, IDocumentItemEntity<TActionType>
        where TObservableItemsFacade : IObservableItemsFacade<TEntity>
        where TFilteringStateViewModel : FilteringStateBaseViewModel, new()
        where TSortStateViewModel : SortStateBaseViewModel, new()
        where TItemViewModel : MvxItemViewModel
        where TRemovableItemViewModel : GenericDocumentItemBaseViewModel<TEntity, TActionType>
        where TActionType : struct
    {
        /// <summary>
        /// Raised at the start of OpenSort, before the sort result is requested, so a subscribed
        /// view can react before the sort choice appears.
        /// </summary>
        private readonly MvxInteraction _iosSetPopoverSourceInteraction;

        private TSortStateViewModel _sortStateViewModel;
        
        private bool _isCustomFilterApplied;

        protected RemovableDocumentsPaginatedViewModel(TObservableItemsFacade observableItemsFacade, 
            IDialog dialog)
            : base(observableItemsFacade)
        {
            _iosSetPopoverSourceInteraction = new MvxInteraction();
            
            // Both states start as default instances created through the new() constraint.
            _sortStateViewModel = new TSortStateViewModel();
            
            FilteringStateViewModel = new TFilteringStateViewModel();

            Dialog = dialog;

            StartSearchCommand = new SafeAsyncCommand(StartSearchAsync);
            OpenSortCommand = new SafeAsyncCommand(OpenSort, CanOpenSort);
            OpenFilterCommand = new SafeAsyncCommand(OpenFilterAsync);
            EmptyStateActionCommand = new SafeAsyncCommand(StartScanOrOpenFilterAsync);
        }

        public IDialog Dialog { get; }

        public IMvxInteraction IosSetPopoverSourceInteraction => _iosSetPopoverSourceInteraction;

        public ISafeAsyncCommand EmptyStateActionCommand { get; }

        public ISafeAsyncCommand StartSearchCommand { get; }

        public ISafeAsyncCommand OpenSortCommand { get; }

        public ISafeAsyncCommand OpenFilterCommand { get; }

        public string EmptyStateButtonTitle =>
            IsCustomFilterApplied
                ? Strings.EmptyStateOpenFilter
                : Strings.EmptyStateStartScan;

        public bool IsCustomFilterApplied
        {
            get => _isCustomFilterApplied;
            set
            {
                // The title refresh and the hook run only when the flag actually changes.
                if (SetProperty(ref _isCustomFilterApplied, value))
                {
                    RaisePropertyChanged(() => EmptyStateButtonTitle);
                    OnCustomFilterApplied();
                }
            }
        }

        public TSortStateViewModel SortStateViewModel
        {
            get => _sortStateViewModel;
            protected set => SetProperty(ref _sortStateViewModel, value);
        }

        public TFilteringStateViewModel FilteringStateViewModel { get; protected set; }
        
        public abstract ContextActionsAwareViewModel<TEntity, TEntity, TActionType> ContextActionsAwareViewModel { get; }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The filter state is written as a whole object, while the sort state saves its own
            // fields.
            bundle.Write(FilteringStateViewModel);
            SortStateViewModel.SaveState(bundle);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // On restore the filter instance is replaced, but the existing sort instance reloads
            // its fields in place.
            FilteringStateViewModel = state.Read<TFilteringStateViewModel>();
            SortStateViewModel.ReloadState(state);
        }

        protected virtual void OnCustomFilterApplied()
        {
            ((IRaiseCanExecuteChanged) OpenSortCommand).RaiseCanExecuteChanged();
            
            // Sorting is unavailable while the list is empty. In that case the sort order goes
            // back to its default, so a stale order is not kept.
            if (!((ICommand) OpenSortCommand).CanExecute(null))
            {
                SortStateViewModel.SortOrder = SortStateViewModel.DefaultSortOrder;
            }
        }

        private bool CanOpenSort() =>
            PaginatedItemsCollection.IsNotEmpty;
        
        protected virtual async Task OpenSort()
        {
            _iosSetPopoverSourceInteraction.Raise();

            var sortStateViewModelResult = await GetSortStateViewModelResultAsync();
            // An equal result, such as a cancelled choice, leaves the state alone and skips the
            // reload.
            if (!SortStateViewModel.Equals(sortStateViewModelResult))
            {
                SortStateViewModel = sortStateViewModelResult;

                await ReloadCommand.ExecuteAsync();
            }
        }

        protected abstract Task StartSearchAsync();

        protected virtual void UpdateIsCustomFilterAppliedState(TFilteringStateViewModel newFilteringStateViewModel)
        {
            var defaultFilteringStateViewModel = new TFilteringStateViewModel();

            // A null state counts as no custom filter; otherwise the state is compared with a
            // freshly built default instance.
            IsCustomFilterApplied = newFilteringStateViewModel != null &&
                                    newFilteringStateViewModel != defaultFilteringStateViewModel;
        }

        private async Task OpenFilterAsync()
        {
            var filteringStateViewModel = await GetFilteringStateViewModelResultAsync();

            // A null result leaves the current filter in place, and an unchanged one skips the
            // reload.
            if (filteringStateViewModel != null &&
                filteringStateViewModel != FilteringStateViewModel)
            {
                FilteringStateViewModel = filteringStateViewModel;

                await ReloadCommand.ExecuteAsync();
            }

            // This runs with the returned state even when it was null or unchanged, so a null
            // result sets IsCustomFilterApplied to false.
            UpdateIsCustomFilterAppliedState(filteringStateViewModel);
        }

        private async Task StartScanOrOpenFilterAsync()
        {
            if (IsCustomFilterApplied)
            {
                await OpenFilterCommand.ExecuteAsync();
            }
            else
            {
                // With no custom filter, the empty state asks the app to switch to the scan tab
                // through the messenger.
                Messenger.Publish(new ChangeSelectedTabMessage(this, RootTab.Scan));
            }
        }

        protected abstract Task<TFilteringStateViewModel> GetFilteringStateViewModelResultAsync();
        
        protected abstract Task<TSortStateViewModel> GetSortStateViewModelResultAsync();
    }
}
