/*
 * Shows online order categories as selectable items with document counts and tracks which one is
 * selected. Prepare copies the category entities, and InitializeAsync builds item view models from
 * that copy, keeping the current selection or defaulting to the first category, then totals the
 * counts. Selecting an item marks it alone as selected and fires the injected init command, while
 * a refresh clears the selection and awaits the injected refresh delegate. UpdateCategoriesCount
 * patches counts on the existing items without rebuilding them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Assistant.Collections;
using Assistant.Data.Entities.Documents.Online;
using Assistant.ViewModel.Abstract;
using Assistant.ViewModel.OnlineOrders.Items;
using RENRILIO.Commands;
using RENRILIO.Extensions;

namespace Assistant.ViewModel.OnlineOrders
{
    public class OnlineOrderCategoriesViewModel : ChildViewModel<IList<OnlineOrderCategoryEntity>>
    {
        private readonly Func<Task>            _refreshCategoriesFunc;
        private readonly ISafeAsyncCommand     _initCategoriesCommand;

        private List<OnlineOrderCategoryEntity>     _categoriesEntities;
        private OnlineOrderCategoryItemViewModel    _selectedItem;

        /// <summary>
        /// Wires a no-op refresh delegate and a no-op init command so the view model can be created
        /// on its own.
        /// </summary>
        public OnlineOrderCategoriesViewModel() 
            : this(() => Task.CompletedTask, new SafeAsyncCommand(() => Task.CompletedTask))
        {
        }

        public OnlineOrderCategoriesViewModel(Func<Task> refreshCategoriesFunc, ISafeAsyncCommand initCategoriesCommand)
        {
            _refreshCategoriesFunc = refreshCategoriesFunc;
            _initCategoriesCommand = initCategoriesCommand;

            // Selection is refused while RefreshCommand or InitializeCommand is running, so a
            // click cannot change the selection while the list is being rebuilt.
            ItemSelectedCommand = new SafeCommand<OnlineOrderCategoryItemViewModel>(OnItemSelected, _ => !RefreshCommand.IsExecuting && !InitializeCommand.IsExecuting);
            
            Categories = new SafeObservableCollection<OnlineOrderCategoryItemViewModel>();
        }

        public int TotalDocumentsCount { get; set; }
        public ISafeCommand<OnlineOrderCategoryItemViewModel> ItemSelectedCommand { get; }

        public OnlineOrderCategoryItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged();
            }
        }

        public SafeObservableCollection<OnlineOrderCategoryItemViewModel> Categories { get; }

        public override void Prepare(IList<OnlineOrderCategoryEntity> statusEntities)
        {
            // Copies the caller's list so later changes to it do not leak in. Prepare must run
            // before InitializeAsync, which reads this field.
            _categoriesEntities = new List<OnlineOrderCategoryEntity>(statusEntities);
        }

        public void UpdateCategoriesCount(IList<OnlineOrderCategoryEntity> newCategories)
        {
            Categories.ForEach(categoryViewModel =>
            {
                // Matching is by Category value and the first match wins. Items with no match keep
                // their old count, and entries in newCategories that have no shown item are
                // ignored.
                var newCategory = newCategories.FirstOrDefault(category => category.Category == categoryViewModel.Entity.Category);
                
                if (newCategory != null)
                {
                    categoryViewModel.Count = newCategory.Count;
                }
            });
        }

        protected override async Task RefreshAsync()
        {
            // Clears the selection first, so a following InitializeAsync would preselect the first
            // category again.
            UpdateCurrentCategory(null);
            
            await _refreshCategoriesFunc();
        }
        
        protected override async Task InitializeAsync()
        {
            // With no selection, the item whose Category equals the first entity's Category is
            // preselected; otherwise it is the item matching SelectedItem.Value. For entities A,
            // B, C and no selection, A is selected; if SelectedItem.Value is C, C is. An empty
            // list builds no items, and First is never called.
            var categoriesItemViewModels =
                _categoriesEntities.Select(category => new OnlineOrderCategoryItemViewModel(category,
                    SelectedItem == null ? category.Category == _categoriesEntities.First().Category : SelectedItem.Value == category.Category))
                    .ToList();

            await Categories.ReplaceWithAsync(categoriesItemViewModels);

            // The preselected item is only adopted when nothing was selected before the rebuild.
            if (SelectedItem == null)
            {
                SelectedItem = Categories.FirstOrDefault(c => c.IsSelected.HasValue && c.IsSelected.Value);
            }

            
            // Sums the counts from the entities given to Prepare, not counts patched later by
            // UpdateCategoriesCount. The property has a plain setter, so the change is raised by
            // hand.
            TotalDocumentsCount = _categoriesEntities.Sum(category => category.Count);
            RaisePropertyChanged(() => TotalDocumentsCount);
        }

        private void OnItemSelected(OnlineOrderCategoryItemViewModel itemViewModel)
        {
            // Selection is updated before the init command runs, so that command sees the new
            // SelectedItem.
            UpdateCurrentCategory(itemViewModel);

            ((ICommand)_initCategoriesCommand).Execute(null);

        }

        private void UpdateCurrentCategory(OnlineOrderCategoryItemViewModel itemViewModel)
        {
            // Clears all items before marking the new one, keeping at most one selected; a null
            // argument leaves none selected.
            Categories.ForEach(categoryVm => categoryVm.IsSelected = false);
            
            SelectedItem = itemViewModel;

            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = true;
            }
        }
    }
}
