/*
 * Selectable sort option with a display name. A change of IsSelected runs the supplied command
 * with the item itself as the parameter.
 */
using RENRILIO.ViewModel;
using System.Windows.Input;

namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public abstract class SortItemBaseViewModel : MvxItemViewModel
	{
		#region Fields
		
		private readonly ICommand _isSelectedChangeCommand;
		private bool _isSelected;

		#endregion


		#region Properties

		public string Name { get; }
		
		public bool IsSelected
		{
			get => _isSelected;

			set
			{
				// The command runs only when the value actually changes and CanExecute allows it;
				// setting the same value does nothing.
				if (SetProperty(ref _isSelected, value) && _isSelectedChangeCommand.CanExecute(this))
				{
					_isSelectedChangeCommand.Execute(this);
				}
			}
		}
		
		#endregion


		#region Constructors

		protected SortItemBaseViewModel(string name, ICommand isSelectedChangeCommand)
		{
			Name = name;

			_isSelectedChangeCommand = isSelectedChangeCommand;
		}

		#endregion
	}
}
