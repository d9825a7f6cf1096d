/*
 * Maps a bool to one of two integers given as a (Truthy, Falsy) tuple parameter: true picks
 * Truthy.
 */
using RENRILIO.Converters;
using System;

namespace Assistant.Converters
{
	public class BoolToNumberConverter : GenericConverter<bool, (int Truthy, int Falsy), int>
	{
		public BoolToNumberConverter()
			: base(Convert)
		{
		}

		private static int Convert(bool state, (int Truthy, int Falsy) outputs)
		{
			return state ? outputs.Truthy : outputs.Falsy;
		}
	}
}
