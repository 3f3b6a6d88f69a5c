// Replacement for NewJSON (JSON decoder returning Hashtable/ArrayList/boxed values), on Newtonsoft.Json.
using System.Collections;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class NewJSON
{
	/// <summary>Objects become Hashtable, arrays ArrayList, numbers boxed double (as NewJSON gives them); null when the text is not JSON.</summary>
	public static object JsonDecode(string json)
	{
		try
		{
			return Convert(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None }));
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Convert(JToken token)
	{
		switch (token)
		{
			case JObject o:
				var table = new Hashtable();
				foreach (var p in o.Properties()) table[p.Name] = Convert(p.Value);
				return table;
			case JArray a:
				return new ArrayList(a.Select(Convert).ToList());
			case JValue v when v.Type == JTokenType.Integer || v.Type == JTokenType.Float:
				return System.Convert.ToDouble(v.Value);
			default:
				return ((JValue)token).Value;
		}
	}
}
