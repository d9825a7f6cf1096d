/*
 * Reads a JSON filter description into a filter DTO whose concrete class is picked from its name,
 * multiple and valueType properties. ReadJson loads the whole token, CreateDto checks those
 * properties and maps valueType to FilterValueType, and TryCreateDto creates the instance. The
 * serializer then populates that instance from the same token. A null token, or a missing or blank
 * name or valueType, gives no DTO, and ReadJson returns null. Writing is turned off, so this
 * converter only reads.
 */
using System;
using Assistant.Converters.Json;
using Assistant.Data.Dtos.Documents.Online.Filtering;
using Assistant.Data.Dtos.Organization.Structure;
using Assistant.Data.Enums.OnlineDocuments;
using Assistant.Data.Enums.OnlineOrders;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#nullable enable

namespace Assistant.Converters.Json
{
	/// <summary>
	/// Converter that converts a json to a corresponding <see cref="OnlineOrdersFiltersDtoBase"/>.
	/// </summary>
	public class OnlineOrdersFiltersJsonConverter : JsonConverter
	{
		/// <summary>
		/// A key that represents the name of the property on the filter dto Json object.
		/// </summary>
		private const string NameTokenKey = "name";

		/// <summary>
		/// A key that represents the 'IsMultiple' of the property on the filter dto Json object.
		/// </summary>
		private const string MultipleTokenKey = "multiple";

		/// <summary>
		/// A key that represents the value type of the property on the filter dto Json object.
		/// </summary>
		private const string ValueTypeTokenKey = "valueType";

		/// <inheritdoc />
		public override bool CanWrite => false;

		/// <inheritdoc />
		public override bool CanConvert(Type objectType)
		{
			return objectType.IsAssignableFrom(typeof(Data.Dtos.Scanner.ScanOutputDto));
		}

		/// <inheritdoc />
		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
		{
			// Dates read through this reader come back as DateTimeOffset values in UTC rather than
			// as DateTime.
			reader.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
			reader.DateParseHandling = DateParseHandling.DateTimeOffset;

			var token = JToken.Load(reader);
			var filterDto = CreateDto(token);
			if (filterDto is not null)
			{
				// The token has already consumed the original reader, so Populate needs a fresh
				// reader over it. That reader gets the same date settings again because they are
				// set per reader.
				var filterDtoReader = token.CreateReader();
				filterDtoReader.DateParseHandling = DateParseHandling.DateTimeOffset;
				filterDtoReader.DateTimeZoneHandling = DateTimeZoneHandling.Utc;
				serializer.Populate(filterDtoReader, filterDto);
			}

			return filterDto;
		}

		private object? CreateDto(JToken token)
		{
			// A JSON null token has no properties to index, so all three stay null and CreateDto
			// returns null.
			var nameProperty = token.Type == JTokenType.Null ? null : token[NameTokenKey];
			var multipleProperty = token.Type == JTokenType.Null ? null : token[MultipleTokenKey];
			var valueTypeProperty = token.Type == JTokenType.Null ? null : token[ValueTypeTokenKey];

			if (nameProperty is null)
			{
				return null;
			}

			var name = nameProperty.Value<string>();
			if (string.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			// A missing multiple property counts as false.
			var isMultiple = multipleProperty is not null && multipleProperty.Value<bool>();

			if (valueTypeProperty is null)
			{
				return null;
			}

			var type = valueTypeProperty.Value<string>();
			if (string.IsNullOrWhiteSpace(type))
			{
				return null;
			}

			// Text that does not parse, such as an unknown name or one with different casing,
			// becomes FilterValueType.Default. The switch handles that value in its default
			// branch.
			var filterValueType = Enum.TryParse(type, out FilterValueType output)
				? output
				: FilterValueType.Default;

			if (TryCreateDto(filterValueType, name, isMultiple, out var dtoInstance))
			{
				return dtoInstance;
			}

			return null;
		}

		/// <summary>
		/// Every branch assigns an instance and returns true, and isMultiple is read only in the
		/// default branch. For example, valueType Enum with name Statuses yields
		/// ListFilterItemDto&lt;OnlineOrderDocumentStatus&gt;, while an Enum filter with any other
		/// name gets ListFilterItemDto&lt;FilterValueDto&lt;string&gt;&gt;.
		/// </summary>
		private bool TryCreateDto(FilterValueType valueType, string filterKey, bool isMultiple, out object? dtoInstance)
		{
			switch (valueType)
			{
				case FilterValueType.Enum:
					dtoInstance = filterKey switch
					{
						"Statuses" => new ListFilterItemDto<OnlineOrderDocumentStatus>(),
						"StatusesCvz" => new ListFilterItemDto<OnlineOrderCvzStatus>(),
						"PaymentStatuses" => new ListFilterItemDto<OnlineOrderPaymentStatus>(),
						_ => new ListFilterItemDto<FilterValueDto<string>>()
					};
					return true;

				case FilterValueType.Bool:
					dtoInstance = new BoolFilterItemDto();
					return true;

				case FilterValueType.Date:
					dtoInstance = new RangeFilterItemDto<DateTime, TimeSpan>();
					return true;

				case FilterValueType.External:
					dtoInstance = new ExternalFilterItemDto();
					return true;

				case FilterValueType.Object:
					dtoInstance = filterKey == "Departments"
						? new ListFilterItemDto<DepartmentDto>()
						: new ListFilterItemDto<FilterValueDto<string>>();
					return true;

				default:
					// An unlisted value type with multiple true becomes a list of string values;
					// otherwise it becomes a single FilterItemDto.
					dtoInstance = isMultiple
						? new ListFilterItemDto<FilterValueDto<string>>()
						: new FilterItemDto();
					return true;
			}
		}

		/// <inheritdoc />
		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			throw new NotImplementedException("Unnecessary because CanWrite is false. The type will skip the converter.");
		}
	}
}
