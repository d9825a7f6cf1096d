/*
 * Maps an enum value to its color via GetColor. A parameter of boxed true selects the
 * light-background variant, and any other parameter does not.
 */
using System;
using System.Drawing;
using System.Globalization;
using Assistant.Extensions;
using MvvmCross.Plugin.Color;

namespace Assistant.Converters
{
	public class EnumToColorConverter : MvxColorValueConverter<Enum>
	{
		protected override Color Convert(Enum value, object parameter, CultureInfo culture)
		{
			var useLightBackground = parameter is true;

			return value.GetColor(useLightBackground)!.Value;
		}
	}
}
