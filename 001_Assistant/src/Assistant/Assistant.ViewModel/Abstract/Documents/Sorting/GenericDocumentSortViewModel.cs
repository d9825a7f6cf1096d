/*
 * Adds a "sort by" choice to the sort page, on top of the base ascending/descending choice.
 * Subclasses fill SortByItems. Picking an item writes its enum value into the shared sort state
 * and moves the selection mark. InitSelectedItems, run from Prepare and after a bundle reload,
 * marks the item that matches the state's current SortBy.
 */
using System;
using System.Linq;
using Assistant.Collections;
using Assistant.Data.Enums.Catalog;
using MvvmCross.ViewModels;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public abstract class GenericDocumentSortViewModel<TSortBy, TSortStateVM> : SortBaseViewModel<TSortStateVM>
		where TSortBy : struct, Enum
		where TSortStateVM : GenericSortStateViewModel<TSortBy>, new()
	{
		#region Fields

		protected SortItemBaseViewModel SelectedSortByItemViewModel;

		#endregion


		#region Properties

		public ISafeCommand<SortByItemViewModel<TSortBy>> ChangeSortByCommand { get; protected set; }

		public SafeObservableCollection<SortByItemViewModel<TSortBy>> SortByItems { get; }

		#endregion


		#region Methods

		protected override void InitSelectedItems()
		{
			base.InitSelectedItems();

			// First throws when no item matches, so subclasses must fill SortByItems before
			// InitSelectedItems runs.
			var defaultSortByItem = SortByItems.First(i => i.SortBy.Equals(SortStateViewModel.SortBy));

			ChangeSortBy(defaultSortByItem);
		}

		protected virtual void ChangeSortBy(SortByItemViewModel<TSortBy> sortByItemViewModel)
		{
			SortStateViewModel.SortBy = sortByItemViewModel.SortBy;
			// Marking the new item as selected executes this command again through its IsSelected
			// setter. The field already points to that item, so CanExecute is false and there is
			// no re-entry.
			ChangeSort(ref SelectedSortByItemViewModel, sortByItemViewModel);
		}

		#endregion


		#region Constructors

		protected GenericDocumentSortViewModel()
		{
			SortByItems = new SafeObservableCollection<SortByItemViewModel<TSortBy>>();

			// The item that is already selected cannot be chosen again; the cast makes this a
			// reference comparison.
			ChangeSortByCommand = new SafeCommand<SortByItemViewModel<TSortBy>>(ChangeSortBy, model => (object)model != SelectedSortByItemViewModel);
		}

		#endregion
	}
}
