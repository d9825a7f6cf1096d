/*
 * Manual search by document number. The user picks a document type and a year, then types a number
 * into a field that must start with a prefix built as "{type description}/{market prefix}-" and
 * may hold up to seven digits after it. Search is enabled only with exactly seven digits. It
 * queries the catalog manager and passes a found document to the subclass; otherwise it shows an
 * error and resets the field. InitializeAsync must run before the field is edited, because the
 * prefix and the validating regex are built there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Assistant.Data.Enums.Catalog;
using Assistant.Extensions;
using RENRILIO.Extensions;
using RENRILIO.Dialog;
using RENRILIO.ViewModel;
using RENRILIO.Commands;
using Assistant.Managers;
using Assistant.Resources;
using Assistant.Data.Entities.Documents.Catalog;
using Assistant.ViewModel.Documents.ContextActions;
using Assistant.Data.Entities.User;


namespace Assistant.ViewModel.Abstract.Documents.Search
{
	public abstract class DocumentsSearchManuallyBaseViewModel : PageViewModel
	{
		#region Fields

		/// <summary>
		/// Count of past years offered in addition to the current one, giving eleven entries in
		/// AvailableYearsRange.
		/// </summary>
		private const int AvailableYearsRangeLength = 10;
		/// <summary>
		/// Digits expected after the prefix: the regex accepts 0 to 7 while typing, and CanSearch
		/// requires exactly 7.
		/// </summary>
		private const int DocumentNumberValidLength = 7;		
		private readonly IDocumentsCatalogManager _documentsCatalogManager;
		private readonly IDialog _dialog;
		private readonly IUserContext _userContext;
		private Regex _regex;
		private string _documentFullNumberPattern;
		private string _documentFullNumber;
		private string _documentPrefix;
		private string _marketPrefix;
		private int _selectedDocumentIndex;
		private SelectableItemViewModel<int> _selectedYear;
		private Dictionary<int, DocumentType> _availableDocumentTypes;

		#endregion


		#region Properties
		
		public abstract string DocumentSearchDescription { get; }

		/// <summary>
		/// Loads the types lazily on the first read while the cache is empty, and fills the string
		/// presentation with the same keys and the type descriptions.
		/// </summary>
		public Dictionary<int, DocumentType> AvailableDocumentTypes
		{
			get
			{
				if (_availableDocumentTypes.IsEmpty())
				{
					_availableDocumentTypes = GetAvailableDocumentTypes();

					foreach (var pair in _availableDocumentTypes)
					{
						AvailableDocumentTypesStringPresentation.Add(pair.Key, pair.Value.GetDescription());
					}

					RaisePropertyChanged(() => AvailableDocumentTypesStringPresentation);
				}					

				return _availableDocumentTypes;
			}

			set => SetProperty(ref _availableDocumentTypes, value);
		}

		public Dictionary<int, string> AvailableDocumentTypesStringPresentation { get; }

		public int SelectedDocumentIndex
		{
			get => _selectedDocumentIndex;
			set
			{
				// Only an actual change of index rebuilds the regex and resets the field, because
				// the old prefix would no longer match the new pattern.
				if (SetProperty(ref _selectedDocumentIndex, value))
				{
					InitializeRegex();

					RestoreDocumentFullNumberToDefault();
				}
			}
		}

		public ISafeAsyncCommand SearchCommand { get; }

		public SelectableItemViewModel<int> SelectedYear
		{
			get => _selectedYear;
			set => SetProperty(ref _selectedYear, value);
		}
			
		public List<SelectableItemViewModel<int>> AvailableYearsRange { get; }	

		public string DocumentFullNumber
		{
			get => _documentFullNumber;

			set
			{
				// Input that does not match, and is not empty, is dropped. The stored value stays
				// as it was, and the change notification below makes the view show it again. For
				// example, with stored "{prefix}12", typing a letter after it leaves "{prefix}12".
				if (_regex.IsMatch(value))
				{
					_documentFullNumber = value;
					SearchCommand.RaiseCanExecuteChanged();
				}
				else if (value.IsEmpty())
				{
					// Clearing the field puts the prefix back instead of leaving it empty.
					_documentFullNumber = _documentPrefix;
					SearchCommand.RaiseCanExecuteChanged();
				}

				RaisePropertyChanged(() => DocumentFullNumber);
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// Called after the regex is rebuilt and after a failed search, so the field always
		/// restarts at the bare prefix.
		/// </summary>
		public void RestoreDocumentFullNumberToDefault()
		{
			DocumentFullNumber = _documentPrefix ?? "";
		}

		protected override async Task InitializeAsync()
		{
			var user = await _userContext.GetCurrentUserAsync(false);

			// A user without a market entity gives a null prefix, which the interpolation in
			// InitializeRegex turns into an empty string.
			_marketPrefix = user.MarketEntity?.Prefix;

			// Order matters: the prefix embeds the market prefix, and the DocumentFullNumber
			// setter matches against the new regex.
			InitializeRegex();

			RestoreDocumentFullNumberToDefault();
		}

		private void InitializeRegex()
		{
			var documentPrefix = AvailableDocumentTypes[SelectedDocumentIndex].GetDescription();

			_documentPrefix = $"{documentPrefix}/{_marketPrefix}-";
			// The doubled braces are literal braces in the pattern, so it reads
			// "^{prefix}\d{0,7}$".
			_documentFullNumberPattern = $"^{_documentPrefix}\\d{{0,{DocumentNumberValidLength}}}$";
			_regex = new Regex(_documentFullNumberPattern);
		}

		private async Task SearchAsync()
		{
			try
			{
				var pureDocumentNumber = GetPureDocumentNumber();
				var documentType = AvailableDocumentTypes[SelectedDocumentIndex];
				// An exception here is handled below and ends in the same not-found dialog as a
				// null result.
				var documentEntity = await _documentsCatalogManager.SearchDocumentByNumberAsync(documentType, pureDocumentNumber, SelectedYear.Value);

				if (documentEntity != null)
				{
					await OnDocumentFoundAsync(documentEntity);
					return;
				}
			}
			catch (Exception ex)
			{
				ex.Handle();
			}

			await Task.Delay(750);
			// The message shows the number with its prefix and the selected year, formatted
			// through its ToString.
			var errorMessage = string.Format(Strings.DocumentSearchManuallyNotFound, DocumentFullNumber ?? "", $"{SelectedYear}");
			await _dialog.ShowAsync(Strings.ErrorTitle, errorMessage, "Ок");
			RestoreDocumentFullNumberToDefault();
		}
				
		private bool CanSearch()
		{
			// Example: "{prefix}1234567" leaves seven digits and returns true; "{prefix}123456"
			// leaves six and returns false.
			return DocumentFullNumber.IsNotEmpty() && GetPureDocumentNumber().Length == DocumentNumberValidLength;
		}

		private string GetPureDocumentNumber()
		{
			// Replace removes every occurrence of the prefix in the text, not only the leading
			// one.
			return DocumentFullNumber.Replace(_documentPrefix, string.Empty);
		}

		protected abstract Dictionary<int, DocumentType> GetAvailableDocumentTypes();

		protected abstract Task OnDocumentFoundAsync(DocumentItemEntity<ActionType> documentItemEntity);
		
		#endregion


		#region Constructors

		protected DocumentsSearchManuallyBaseViewModel(IDocumentsCatalogManager documentsCatalogManager, IDialog dialog, IUserContext userContext)
		{
			_documentsCatalogManager = documentsCatalogManager;
			_dialog = dialog;
			_userContext = userContext;

			// CanSearch is re-evaluated each time the DocumentFullNumber setter raises
			// CanExecuteChanged.
			SearchCommand = new SafeAsyncCommand(SearchAsync, CanSearch);

			AvailableDocumentTypesStringPresentation = new Dictionary<int, string>();

			AvailableYearsRange = new List<SelectableItemViewModel<int>>
			{
				new SelectableItemViewModel<int>(System.DateTime.Now.Year, true)
			};
			// Inserting at the front keeps the list ascending. With current year Y it ends as Y-10
			// … Y, and only Y is created as selected.
			for (var i = 1; i <= AvailableYearsRangeLength; i++)
			{
				var currentYear = new SelectableItemViewModel<int>(System.DateTime.Now.Year - i, false);
				AvailableYearsRange.Insert(0, currentYear);
			}

			// Last() is the current year.
			SelectedYear = AvailableYearsRange.Last();
		}
		
		#endregion
	}
}
