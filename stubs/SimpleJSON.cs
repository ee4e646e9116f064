// Stand-in for SimpleJSON, not the real library: parsing is handed on to System.Text.Json, and each
// node wraps the JsonElement it was read from. Numbers are read with the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>
		/// Throws on malformed text.
		/// </summary>
		public static JSONNode Parse (string text)
		{
			using (JsonDocument document = JsonDocument.Parse(text))
				return JSONNode.Wrap(document.RootElement.Clone());
		}
	}

	public class JSONNode
	{
		protected readonly JsonElement _element;

		internal JSONNode (JsonElement element)
		{
			_element = element;
		}

		internal static JSONNode Wrap (JsonElement element)
		{
			return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : new JSONNode(element);
		}

		/// <summary>
		/// A missing key gives an empty node: Value "", AsFloat 0, AsBool false.
		/// </summary>
		public JSONNode this[string key]
		{
			get
			{
				JsonElement child;
				if (_element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(key, out child))
					return Wrap(child);
				return new JSONNode(default(JsonElement));
			}
		}

		public JSONNode this[int index] { get { return Wrap(_element[index]); } }

		public string Value
		{
			get
			{
				switch (_element.ValueKind)
				{
					case JsonValueKind.String: return _element.GetString();
					case JsonValueKind.Undefined:
					case JsonValueKind.Null: return string.Empty;
					default: return _element.GetRawText();
				}
			}
		}

		public float AsFloat
		{
			get
			{
				float value;
				float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
				return value;
			}
		}

		public bool AsBool
		{
			get
			{
				bool value;
				return bool.TryParse(Value, out value) && value;
			}
		}

		public static implicit operator string (JSONNode node)
		{
			return ReferenceEquals(node, null) ? null : node.Value;
		}
	}

	public class JSONArray : JSONNode
	{
		internal JSONArray (JsonElement element) : base(element)
		{
		}

		public IEnumerator<JSONNode> GetEnumerator ()
		{
			foreach (JsonElement child in _element.EnumerateArray())
				yield return Wrap(child);
		}
	}
}
