using Newtonsoft.Json;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

#nullable enable

namespace Assistant.Converters.Json
{
	/// <summary>
	/// A <see cref="JsonConverter"/> that handles <see cref="Enum"/> conversions in case
	/// any of the values are changed on the server side without changing the supported
	/// backward-compatible client application version.
	/// </summary>
	public class SafeEnumJsonConverter<T> : JsonConverter where T : struct, Enum
	{
		/// <summary>
		/// The fallback for unknown or missing input is the first member in Enum.GetValues order,
		/// which sorts by underlying value rather than declaration order. An enum with no members
		/// throws here.
		/// </summary>
		private readonly T _defaultValue = Enum.GetValues(typeof(T))
										 .Cast<T>()
										 .First();

		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
		{
			// Writes the member name; ReadJson accepts member names as well as EnumMember values,
			// so the value round-trips.
			writer.WriteValue(value != null ? value.ToString() : null);
		}

		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
		{
			var stringValue = reader.Value?.ToString();

			// EnumMember values and member names are compared ignoring case. Numeric text such as
			// "7" parses as well, but is kept only when 7 is a defined member.
			foreach (T enumVal in Enum.GetValues(typeof(T)))
			{
				if (string.Equals(GetEnumMemberValue(enumVal), stringValue, StringComparison.OrdinalIgnoreCase))
				{
					return enumVal;
				}
			}

			return (Enum.TryParse(stringValue, true, out T result) && Enum.IsDefined(typeof(T), result)) ? result : _defaultValue;
		}

		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(T);
		}

		private static string GetEnumMemberValue(T enumValue)
		{
			var memberInfo = typeof(T).GetMember(enumValue.ToString()).FirstOrDefault();
			var attr = memberInfo?.GetCustomAttribute<EnumMemberAttribute>();
			return attr?.Value ?? enumValue.ToString();
		}
	}
}
