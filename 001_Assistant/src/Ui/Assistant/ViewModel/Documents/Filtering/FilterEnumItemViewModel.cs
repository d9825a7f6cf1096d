/*
 * Generic base for selectable filter items that carry a struct value and a fixed display title.
 */
namespace Assistant.ViewModel.Documents.Filtering
{
	public class FilterEnumItemViewModel<TEnum> : SelectableTypeItemViewModel where TEnum : struct
	{
		public FilterEnumItemViewModel(TEnum enumParameter, string title)
		{
			EnumParameter = enumParameter;
			Title = title;
		}

		public TEnum EnumParameter { get; }

		public override string Title { get; }
	}
}
