/*
 * Selectable sort option that carries the enum value applied as the "sort by" choice; the name and
 * the selection command go to the base item.
 */
using System;
using System.Windows.Input;

namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public class SortByItemViewModel<TSortBy> : SortItemBaseViewModel
		where TSortBy : struct, Enum
	{
		#region Properties

		public TSortBy SortBy { get; }

		#endregion


		#region Constructors

		public SortByItemViewModel(string name, TSortBy sortBy, ICommand isSelectedChangeCommand) : base(name, isSelectedChangeCommand)
		{
			SortBy = sortBy;
		}

		#endregion
	}
}
