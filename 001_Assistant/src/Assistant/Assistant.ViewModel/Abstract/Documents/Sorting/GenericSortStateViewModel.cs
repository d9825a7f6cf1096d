/*
 * Sort state extended with an enum "sort by" value. Changing SortBy refreshes Title and
 * IsCustomSortApplied. The value is saved to the bundle as its enum name and read back on reload,
 * keeping the current value when the key is missing or cannot be parsed.
 */
using Newtonsoft.Json;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using MvvmCross.ViewModels;
using RENRILIO.Extensions;
using Assistant.ViewModel.OnlineOrders.Sorting;


namespace Assistant.ViewModel.Abstract.Documents.Sorting
{
	public class GenericSortStateViewModel<TSortBy> : SortStateBaseViewModel
		where TSortBy : struct, System.Enum
	{
		#region Fields
		
		private TSortBy _sortBy;
		
		#endregion


		#region Properties

		public TSortBy SortBy
		{
			get => _sortBy;
			set
			{
				if (SetProperty(ref _sortBy, value))
				{
					RaisePropertyChanged(() => Title);
					RaisePropertyChanged(() => IsCustomSortApplied);
				}
			}
		}

		public virtual TSortBy DefaultSortBy { get; }

		/// <summary>
		/// The sort counts as customized when either the order or SortBy differs from its default.
		/// DefaultSortBy is default(TSortBy) unless a subclass overrides it.
		/// </summary>
		public override bool IsCustomSortApplied => base.IsCustomSortApplied || !SortBy.Equals(DefaultSortBy);

		#endregion


		#region Methods

		protected override bool IsEquals(SortStateBaseViewModel other)
		{
			// The comparison is made only against OnlineOrdersSortStateViewModel; for any other
			// type of other, the result is false.
			if (other is OnlineOrdersSortStateViewModel otherOnlineOrdersSortState)
			{
				return base.IsEquals(other) && _sortBy.Equals(otherOnlineOrdersSortState.SortBy);
			}

			return false;
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);

			// Stored under the key "SortBy" as the enum name.
			bundle.Data[nameof(SortBy)] = SortBy.ToString();
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);

			if (state.Data.TryGetEnumValue<TSortBy>(nameof(SortBy), out var sortBy))
			{
				SortBy = sortBy;
			}
		}

		#endregion


		#region Constructors

		protected GenericSortStateViewModel(TSortBy sortBy, SortOrder sortOrder) : base(sortOrder)
		{
			// Assigning the field directly avoids change notifications during construction.
			_sortBy = sortBy;
		}

		#endregion
	}
}
