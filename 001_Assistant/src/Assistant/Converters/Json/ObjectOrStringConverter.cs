using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Assistant.Converters.Json
{
	/// <summary>
	/// A custom converter, to handle cases when an API returns a specific <see langword="object"/>
	/// or a <see langword="string"/>.
	/// 
	/// <para>For example, the API might return <c>{}</c> or <c>true</c> for a single property.</para>
	/// </summary>
	public class ObjectOrStringConverter<T> : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return false;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var token = JToken.Load(reader);
			// Only a JSON object is deserialized into T. Any other token, such as true, comes back
			// as its string form, so the target property must accept either type.
			if (token.Type == JTokenType.Object)
			{
				return token.ToObject<T>(serializer);
			}
			else
			{
				return token.ToString();
			}
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}
	}
}
