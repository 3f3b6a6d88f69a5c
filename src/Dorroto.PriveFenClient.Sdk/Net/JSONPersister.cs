/*
 * Converts models to and from JSON text through one shared Newtonsoft serializer. A contract
 * resolver renames members that carry [JsonName] and skips properties without a setter. Null
 * values are not written, and date-like strings stay strings. Members typed object,
 * Dictionary<string, object> or List<object> are read by a converter into plain dictionaries,
 * lists and primitives. Writing such values takes the serializer's default path, because the
 * converter reports that it cannot write.
 */
namespace Dorroto.PriveFenClient.Sdk.Net
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using JsonFx.Json;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using Newtonsoft.Json.Serialization;

	/// <summary>
	/// モデルと JSON の変換 (public フィールドと読み書きできるプロパティ、[JsonName]、null は書かない)
	/// </summary>
	public class JSONPersister
	{
		/// <summary>
		/// One static serializer serves every JSONPersister instance, so any change to these
		/// settings alters reading and writing of every model.
		/// </summary>
		internal static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new ModelContractResolver(),
			Converters = { new UntypedConverter() },
			NullValueHandling = NullValueHandling.Ignore,
			DateParseHandling = DateParseHandling.None,
		});

		public string Serialize(object data)
		{
			var writer = new StringWriter();
			serializer.Serialize(writer, data);
			return writer.ToString();
		}

		public object Deserialize(string json, Type type)
		{
			return serializer.Deserialize(new StringReader(json), type);
		}

		/// <summary>
		/// 日付らしい文字列も文字列のまま読む
		/// </summary>
		internal static JToken Parse(string json)
		{
			// DateParseHandling.None is set on the reader itself, because JToken.ReadFrom does not
			// go through the serializer's settings.
			return JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None });
		}

		class ModelContractResolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				// The attribute's name replaces the member name both when reading and when
				// writing.
				var name = member.GetCustomAttribute<JsonNameAttribute>();
				if (name != null)
				{
					property.PropertyName = name.Name;
				}
				// 計算用の get だけのプロパティは JSON にしない
				if (member is PropertyInfo info && info.GetSetMethod() == null)
				{
					property.Ignored = true;
				}
				return property;
			}
		}

		/// <summary>
		/// 型のない値は Dictionary&lt;string, object&gt; / List&lt;object&gt; / int, long, double, bool, string で読む
		/// </summary>
		class UntypedConverter : JsonConverter
		{
			public override bool CanWrite => false;

			public override bool CanConvert(Type type)
			{
				// Only these three declared types are taken over; typed model members still use
				// their own contracts.
				return type == typeof(object) || type == typeof(Dictionary<string, object>) || type == typeof(List<object>);
			}

			public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
			{
				// JToken.Load reads the whole value at the reader's position, and ToPlain then
				// converts it recursively.
				return ToPlain(JToken.Load(reader));
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}

			static object ToPlain(JToken token)
			{
				switch (token.Type)
				{
				case JTokenType.Object:
					var dictionary = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
						dictionary[property.Name] = ToPlain(property.Value);
					return dictionary;
				case JTokenType.Array:
					var list = new List<object>();
					foreach (JToken item in token)
						list.Add(ToPlain(item));
					return list;
				case JTokenType.Integer:
					long number = (long)token;
					// Integers that fit 32 bits box as int and larger ones as long: 5 gives int 5,
					// while 3000000000 gives long 3000000000.
					return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
				default:
					// Floats, booleans, strings and null come out as the JValue's own value, for
					// example double 1.5, and a JSON null gives null.
					return ((JValue)token).Value;
				}
			}
		}
	}
} // namespace Dorroto.PriveFenClient.Sdk.Net
