/*
 * List item whose title can be searched. HighlightSearchQuery fills FormattedTitle with the title,
 * marking the first case-insensitive match of the query through WrapWithSeparator('%'). An empty
 * query or no match leaves the plain title. IsSelected is a plain property and raises no change
 * notification.
 */
using System;
using RENRILIO.ViewModel;
using RENRILIO.Extensions;


namespace Assistant.ViewModel.Abstract
{
	public abstract class SearchableItemViewModel : MvxItemViewModel, ISelectableItemViewModel
	{
		#region Fields

		private string _formattedTitle;

		#endregion


		#region Properties

		public string Title { get; }

		public string FormattedTitle
		{
			get => _formattedTitle;
			set => SetProperty(ref _formattedTitle, value);
		}

		public bool IsSelected { get; set; }

		#endregion


		#region Methods

		public virtual void HighlightSearchQuery(string query)
		{
			var title = Title ?? string.Empty;

			if (query.IsEmpty())
			{
				FormattedTitle = title;
				return;
			}

			// Only the first occurrence is found. Example: title "Main Street" and query "street"
			// give index 5, so the result is "Main " plus the wrapped "Street", in the title's own
			// casing.
			var occurrenceIndex = title.IndexOf(query, StringComparison.InvariantCultureIgnoreCase);

			FormattedTitle = GetFormattedString(occurrenceIndex, query, title);
		}

		protected string GetFormattedString(int index, string query, string initialString)
		{
			// A negative index means no match, so the string is returned unchanged.
			if (index < 0)
			{
				return initialString;
			}

			return initialString.Substring(0, index) + initialString.Substring(index, query.Length).WrapWithSeparator('%') +
			       initialString.Substring(index + query.Length);
		}

		#endregion


		#region Constructors

		public SearchableItemViewModel(string title, bool isSelected)
		{
			Title = title;
			IsSelected = isSelected;
		}

		#endregion
	}
}
