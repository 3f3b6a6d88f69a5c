// Replacement for JsonFx.Json (plug-in): the [JsonName] attribute. Newtonsoft.Json does the (de)serialisation and honours it.
using System;

namespace JsonFx.Json
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonNameAttribute : Attribute
	{
		public string Name { get; private set; }

		public JsonNameAttribute(string name)
		{
			Name = name;
		}
	}
}
