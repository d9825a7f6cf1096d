/*
 * Base for sort pages. Prepare hands in a sort state object, and the user's choices change that
 * same object in place. It is also the page result, set when the view disappears. The ascending
 * and descending items share ChangeSortOrderCommand: marking one selected runs the command, which
 * updates the state and moves the mark. The state is saved to and restored from the bundle, and
 * the marks are then synced again.
 */
using System.Linq;
using System.Threading.Tasks;
using Assistant.Collections;
using Assistant.Data.Enums.Catalog;
using MvvmCross.ViewModels;
using RENRILIO.Commands;
using RENRILIO.Extensions;
using RENRILIO.ViewModel;
using Assistant.Resources;


namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public abstract class SortBaseViewModel<TSortStateViewModel> : PageViewModel<TSortStateViewModel, TSortStateViewModel>
		where TSortStateViewModel : SortStateBaseViewModel, new()
	{
		#region Fields

		private SortItemBaseViewModel _selectedSortOrderItemViewModel;
		
		#endregion


		#region Properties

		public TSortStateViewModel SortStateViewModel { get; private set; }
		public SafeObservableCollection<SortOrderItemViewModel> SortOrderItems { get; }
		public ISafeCommand<SortOrderItemViewModel> ChangeSortOrderCommand { get; }

		#endregion


		#region Methods

		public override void Prepare(TSortStateViewModel parameter)
		{
			// The passed object replaces the default one from the constructor, so the caller's
			// instance receives every later change.
			SortStateViewModel = parameter;

			InitSelectedItems();
		}

		public override void ViewDisappearing()
		{
			// Sets the result only while the task is still pending, so a second disappearance does
			// not try to set it again.
			if (CloseCompletionSource.Task.Status == TaskStatus.WaitingForActivation)
			{
				CloseCompletionSource.SetResult(SortStateViewModel);
			}

			base.ViewDisappearing();
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// A page destroyed before any result was set cancels the task, so awaiting callers
			// finish instead of waiting forever.
			if (viewFinishing && !CloseCompletionSource.Task.IsCanceled && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
			{
				CloseCompletionSource.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);

			SortStateViewModel.SaveState(bundle);
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);

			SortStateViewModel.ReloadState(state);

			// Re-marks the items so the selection matches the restored state.
			InitSelectedItems();
		}

		protected void ChangeSort(ref SortItemBaseViewModel selectedSortItemViewModel, SortItemBaseViewModel sortItemViewModel)
		{
			// The previous item is null on the first call.
			if (selectedSortItemViewModel != null)
			{
				selectedSortItemViewModel.IsSelected = false;
			}

			selectedSortItemViewModel = sortItemViewModel;
			selectedSortItemViewModel.IsSelected = true;
		}

		protected virtual void InitSelectedItems()
		{
			// First throws unless SortOrder is Asc or Desc, the only two items created.
			var defaultSortOrderItem = SortOrderItems.First(x => x.SortType == SortStateViewModel.SortOrder);

			ChangeSortOrder(defaultSortOrderItem);
		}

		private void ChangeSortOrder(SortOrderItemViewModel sortOrderItemViewModel)
		{
			SortStateViewModel.SortOrder = sortOrderItemViewModel.SortType;
			ChangeSort(ref _selectedSortOrderItemViewModel, sortOrderItemViewModel);
		}

		#endregion


		#region Constructors

		protected SortBaseViewModel()
		{
			// Default state used until Prepare supplies the caller's one; this is why the new()
			// constraint is required.
			SortStateViewModel = new TSortStateViewModel();
			ChangeSortOrderCommand = new SafeCommand<SortOrderItemViewModel>(ChangeSortOrder, model => (object)model != _selectedSortOrderItemViewModel);

			// Both items share the command, so a change to either one's IsSelected routes back to
			// ChangeSortOrder.
			SortOrderItems = new SafeObservableCollection<SortOrderItemViewModel>
			{
				new SortOrderItemViewModel(Strings.SortOrderAscTitle, SortOrder.Asc, ChangeSortOrderCommand),
				new SortOrderItemViewModel(Strings.SortOrderDescTitle, SortOrder.Desc, ChangeSortOrderCommand)
			};
		}
		
		#endregion
	}
}
