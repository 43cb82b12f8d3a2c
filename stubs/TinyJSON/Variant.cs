// Stand-in for TinyJSON (Variant, JSON.Load). A stand-in, not the original library: the parsing is
// handed on to System.Text.Json and a Variant wraps the parsed node.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TinyJSON
{
	public static class JSON
	{
		public static Variant Load(string json)
		{
			if (json == null)
				throw new ArgumentNullException("json");
			return new Variant(JsonNode.Parse(json));
		}
	}

	public class Variant
	{
		private readonly JsonNode _node;

		public Variant(JsonNode node)
		{
			_node = node;
		}

		// Value of a key of an object; a missing key throws KeyNotFoundException.
		public Variant this[string key]
		{
			get
			{
				JsonObject obj = _node as JsonObject;
				if (obj == null)
					throw new InvalidCastException("Variant is not an object");
				JsonNode value;
				if (!obj.TryGetPropertyValue(key, out value))
					throw new KeyNotFoundException(key);
				return new Variant(value);
			}
		}

		// Element of an array.
		public Variant this[int index]
		{
			get
			{
				JsonArray array = _node as JsonArray;
				if (array == null)
					throw new InvalidCastException("Variant is not an array");
				return new Variant(array[index]);
			}
		}

		public int Count
		{
			get
			{
				if (_node is JsonArray)
					return ((JsonArray)_node).Count;
				if (_node is JsonObject)
					return ((JsonObject)_node).Count;
				return 0;
			}
		}

		// Strings give their text, numbers and booleans their JSON text, objects and arrays their JSON.
		public override string ToString()
		{
			if (_node == null)
				return "null";
			if (_node is JsonValue && _node.GetValueKind() == JsonValueKind.String)
				return _node.GetValue<string>();
			if (_node is JsonValue && _node.GetValueKind() == JsonValueKind.True)
				return "True";
			if (_node is JsonValue && _node.GetValueKind() == JsonValueKind.False)
				return "False";
			return _node.ToJsonString();
		}

		public static explicit operator string(Variant variant)
		{
			return variant == null ? null : variant.ToString();
		}

		public static explicit operator int(Variant variant)
		{
			return (int)ToDouble(variant);
		}

		public static explicit operator float(Variant variant)
		{
			return (float)ToDouble(variant);
		}

		private static double ToDouble(Variant variant)
		{
			if (variant == null || variant._node == null)
				throw new InvalidCastException("null Variant");
			return double.Parse(variant.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
