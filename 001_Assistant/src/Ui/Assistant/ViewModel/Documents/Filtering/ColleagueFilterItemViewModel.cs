/*
 * Holds one colleague filter choice as an optional employee id, and shows that employee's full
 * name or the AllString resource when nothing is chosen. The select command opens the colleague
 * picker, passing the resource URL and the current id. It keeps the returned employee, refreshes
 * every binding, then passes this item to the optional callback command. A cancelled or empty
 * result clears the choice, because the employee and the id both become null.
 */
using Assistant.Data.Entities.User;
using Assistant.Managers.OnlineOrders.Filtering;
using Assistant.EventArgs.Filtering;
using Assistant.ViewModel.OnlineOrders.Filtering;
using RENRILIO.Commands;
using RENRILIO.MVVM.Navigation.Managers;
using RENRILIO.ViewModel;
using System.Linq;

namespace Assistant.ViewModel.Documents.Filtering
{
	public class ColleagueFilterItemViewModel : MvxItemViewModel
	{
		private readonly IColleaguesManager _colleaguesManager;

		private EmployeeEntity _employeeEntity;
		private long? _employeeId;

		public ColleagueFilterItemViewModel(
			INavigationManager navigationManager,
			IColleaguesManager colleaguesManager,
			string resourceUrl,
			ISafeCommand<MvxItemViewModel>? onColleagueChangedCommand,
			long? employeeId = null)
		{
			_colleaguesManager = colleaguesManager;
			EmployeeId = employeeId;

			SelectColleagueCommand = new SafeAsyncCommand(
				async () =>
				{
					var selectColleagueEventArgs = new SelectColleagueEventArgs(resourceUrl, EmployeeId);

					var result = await navigationManager.NavigateAsync<
						SelectColleagueViewModel,
						SelectColleagueEventArgs,
						(EmployeeEntity employee, bool)?>(
						selectColleagueEventArgs);

					_employeeEntity = result?.employee;
					// Assigning through the property looks the entity up again in the manager's
					// LastColleagues, which replaces the employee stored on the line above.
					EmployeeId = _employeeEntity?.Id;

					await RaiseAllPropertiesChanged();

					onColleagueChangedCommand?.Execute(this);
				});
		}

		public long? EmployeeId
		{
			get => _employeeId;
			set
			{
				_employeeId = value;

				// The title can resolve only from the last loaded colleagues, so an id missing
				// from that list shows the AllString text.
				_employeeEntity = EmployeeId.HasValue
					? _colleaguesManager.LastColleagues.FirstOrDefault(employee => employee.Employee.Id == EmployeeId)?.Employee
					: null;

				RaisePropertyChanged(nameof(Title));
			}
		}

		public string Title => _employeeEntity?.FullName ?? Resources.Strings.AllString;

		public ISafeAsyncCommand SelectColleagueCommand { get; }
	}
}
