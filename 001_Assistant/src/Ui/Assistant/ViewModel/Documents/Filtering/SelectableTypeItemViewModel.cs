/*
 * Abstract selectable list item whose subclasses supply the title; IsSelected is set through
 * SetProperty.
 */
using RENRILIO.ViewModel;

namespace Assistant.ViewModel.Documents.Filtering
{
	public abstract class SelectableTypeItemViewModel : MvxItemViewModel
	{
		private bool _isSelected;

		public abstract string Title { get; }

		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}
	}
}
