/*
 * Reads a JSON scan result into ScanOutputDto, GoodScanOutputDto or CustomerScanOutputDto, picked
 * from the entityType property. ReadJson loads the token and CreateDto maps entityType to
 * ScanEntityType. TryCreateDto then creates the instance, and the serializer populates it from the
 * same token with dates read as UTC DateTimeOffset. A null token, or a missing or blank
 * entityType, gives null, and writing is turned off.
 */
using System;
using Assistant.Data.Dtos.Scanner;
using Assistant.Data.Enums.Scanner;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#nullable enable

namespace Assistant.Converters.Json
{
	/// <summary>
	/// Converter that converts a json to a corresponding <see cref="ScanOutputDto"/>.
	/// </summary>
	public class ScanOutputJsonConverter : JsonConverter
	{
		/// <summary>
		/// A key that represents the 'value type' of the property on the Json object.
		/// </summary>
		private const string TypeTokenKey = "entityType";

		/// <inheritdoc />
		public override bool CanWrite => false;

		/// <inheritdoc />
		public override bool CanConvert(Type objectType)
		{
			return objectType.IsAssignableFrom(typeof(ScanOutputDto));
		}

		/// <inheritdoc />
		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
		{
			reader.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
			reader.DateParseHandling = DateParseHandling.DateTimeOffset;

			var token = JToken.Load(reader);
			var dto = CreateDto(token);
			if (dto is not null)
			{
				// Populate needs a new reader over the already loaded token, and that reader must
				// take the same date settings as the outer one.
				var dtoReader = token.CreateReader();
				dtoReader.DateParseHandling = DateParseHandling.DateTimeOffset;
				dtoReader.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
				serializer.Populate(dtoReader, dto);
			}

			return dto;
		}

		private object? CreateDto(JToken token)
		{
			var typeProperty = token.Type == JTokenType.Null ? null : token[TypeTokenKey];

			if (typeProperty is null)
			{
				return null;
			}

			var type = typeProperty.Value<string>();
			if (string.IsNullOrWhiteSpace(type))
			{
				return null;
			}

			// Text that fails to parse as ScanEntityType, including different casing, becomes
			// Unknown, which yields the plain ScanOutputDto.
			var scanType = Enum.TryParse(type, out ScanEntityType output) ? output : ScanEntityType.Unknown;
			if (TryCreateDto(scanType, out var dtoInstance))
			{
				return dtoInstance;
			}

			return null;
		}

		/// <summary>
		/// Always returns true: Good and Customer get their own DTO classes, and every other value
		/// gets a plain ScanOutputDto.
		/// </summary>
		private bool TryCreateDto(ScanEntityType? scanType, out object? dtoInstance)
		{
			if (scanType.HasValue)
			{
				switch (scanType.Value)
				{
					case ScanEntityType.Good:
						dtoInstance = new GoodScanOutputDto();
						return true;

					case ScanEntityType.Customer:
						dtoInstance = new CustomerScanOutputDto();
						return true;
				}
			}

			dtoInstance = new ScanOutputDto();
			return true;
		}

		/// <inheritdoc />
		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			throw new NotImplementedException("Unnecessary because CanWrite is false. The type will skip the converter.");
		}
	}
}
