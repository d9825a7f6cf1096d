/*
 * Holds the chosen sort order, its localized title and whether it differs from the default of
 * descending. Changes to the order refresh the dependent properties. Equality requires the same
 * runtime type and then defers to IsEquals, which derived states extend. The order is saved to the
 * bundle as its enum name and restored from it.
 */
using Newtonsoft.Json;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using MvvmCross.ViewModels;
using RENRILIO.Extensions;
using Assistant.Resources;
using Assistant.ViewModel.Abstract.Documents.Sorting;
using Assistant.ViewModel.OnlineOrders.Sorting;

namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public abstract class SortStateBaseViewModel : MvxViewModel
	{
		#region Fields

		private SortOrder _sortOrder;

		public readonly SortOrder DefaultSortOrder = SortOrder.Desc;

		#endregion


		#region Properties

		public SortOrder SortOrder
		{
			get => _sortOrder;
			set
			{
				if (SetProperty(ref _sortOrder, value))
				{
					RaisePropertyChanged(() => Title);
					RaisePropertyChanged(() => IsCustomSortApplied);
				}
			}
		}

		/// <summary>
		/// Any value other than Asc shows the descending title; a null resource gives an empty
		/// string.
		/// </summary>
		public virtual string Title => (SortOrder == SortOrder.Asc ? Strings.SortOrderAscString : Strings.SortOrderDescString) ?? "";

		public virtual bool IsCustomSortApplied => SortOrder != DefaultSortOrder;

		#endregion


		#region Methods

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// States of different runtime types never compare equal, even with the same order.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return IsEquals((SortStateBaseViewModel)obj);
		}

		protected virtual bool IsEquals(SortStateBaseViewModel other)
		{
			return SortOrder == other.SortOrder;
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);

			bundle.Data[nameof(SortOrder)] = SortOrder.ToString();
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);

			// A missing or unparsable value keeps the order given to the constructor.
			if (state.Data.TryGetEnumValue<SortOrder>(nameof(SortOrder), out var sortOrder))
			{
				SortOrder = sortOrder;
			}
		}

		#endregion


		#region Constructors

		protected SortStateBaseViewModel(SortOrder sortOrder)
		{
			// Assigning the field directly avoids change notifications during construction.
			_sortOrder = sortOrder;
		}

		#endregion
	}
}
