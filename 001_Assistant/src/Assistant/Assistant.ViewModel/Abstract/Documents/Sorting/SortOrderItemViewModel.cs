/*
 * Selectable sort option that carries an ascending or descending SortOrder; the name and the
 * selection command go to the base item.
 */
using Assistant.Data.Enums.Catalog;
using System.Windows.Input;

namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public class SortOrderItemViewModel : SortItemBaseViewModel
	{
		#region Properties

		public SortOrder SortType { get; }
		
		#endregion


		#region Constructors

		public SortOrderItemViewModel(string name, SortOrder sortType, ICommand isSelectedChangeCommand) : base(name, isSelectedChangeCommand)
		{
			SortType = sortType;
		}

		#endregion
	}
}
