/*
 * Base converter that renders a string as a square CODE_128 barcode image. Subclasses implement
 * ConvertToImage and may call SetupBarcodeWriter to set format and size.
 */
using System;
using System.Globalization;
using RENRILIO.Extensions;
using MvvmCross.Converters;
using ZXing;
using ZXing.Common;

namespace Assistant.Converters
{
	public abstract class StringToBarcodeImageConverter<TImage> : MvxValueConverter<string, TImage> where TImage : class
	{
		protected abstract TImage ConvertToImage(string barcode, int imageSize);

		protected void SetupBarcodeWriter(IBarcodeWriterGeneric barcodeWriter, int imageSize)
		{
			barcodeWriter.Format = BarcodeFormat.CODE_128;
			barcodeWriter.Options = new EncodingOptions { Width = imageSize, Height = imageSize };
		}

		protected override TImage? Convert(string? value, Type? targetType, object? parameter, CultureInfo? culture)
		{
			// Input that IsEmpty reports as empty skips image creation and returns whatever the
			// base MvxValueConverter gives.
			if (value.IsEmpty())
			{
				return base.Convert(value, targetType, parameter, culture);
			}

			var size = GetImageSize(parameter);

			return ConvertToImage(value!, size);
		}

		/// <summary>
		/// A null parameter converts to 0 and so, like any zero or negative size, falls back to
		/// 300. A parameter that cannot be cast goes to ThrowThenHandle and, if that call returns,
		/// the size stays 300.
		/// </summary>
		private static int GetImageSize(object? size)
		{
			const int defaultSize = 300;

			var imageSize = defaultSize;

			try
			{
				imageSize = System.Convert.ToInt32(size);
			}
			catch (InvalidCastException ex)
			{
				ex.ThrowThenHandle();
			}

			if (imageSize <= 0)
			{
				imageSize = defaultSize;
			}

			return imageSize;
		}
	}
}
