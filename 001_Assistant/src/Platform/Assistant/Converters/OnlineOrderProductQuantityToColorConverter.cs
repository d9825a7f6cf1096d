/*
 * Colors an online order product row by its item status, with a converter parameter of true
 * selecting the light-background colors.
 */
using System.Drawing;
using System.Globalization;
using Assistant.Data.Enums;
using Assistant.Data.Enums.OnlineOrders;
using Assistant.Extensions;
using Assistant.ViewModel.OnlineOrders.Preview.Items;
using MvvmCross.Plugin.Color;

namespace Assistant.Converters
{
	public class OnlineOrderProductQuantityToColorConverter : MvxColorValueConverter<OnlineDocumentDetailsProductItemViewModel>
	{
		protected override Color Convert(OnlineDocumentDetailsProductItemViewModel viewModel, object parameter, CultureInfo culture)
		{
			var useLightBackground = parameter is true;

			// Refused and Collected items get fixed hex colors, each with two variants. Any other
			// item falls back to the color of the view model's Status, using the light variant
			// only when the parameter is true.
			return viewModel.ProductStatus switch
			{
				OnlineOrderProductItemStatus.Refused => MvxHexParser
					.ColorFromHexString(useLightBackground ? "#F44336" : "FDE1DF"),
				OnlineOrderProductItemStatus.Collected => MvxHexParser
					.ColorFromHexString(useLightBackground ? "#4CAF50" : "#E3F9E7"),
				_ => useLightBackground
					? viewModel.Status.GetColor(useLightBackground)!.Value
					: viewModel.Status.GetColor()!.Value
			};
		}
	}
}
