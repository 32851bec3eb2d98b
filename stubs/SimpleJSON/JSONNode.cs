// Stand-in for the SimpleJSON library: a JSON tree with parse, print, lazy indexers and As… accessors.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return ""; } set { SetData(value, true); } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public void Add(JSONNode aItem) { Add(null, aItem); }
		public virtual JSONNode Remove(int aIndex) { return null; }
		public virtual IEnumerator GetEnumerator() { yield break; }

		// A leaf sets its own data; a missing node creates itself in its parent.
		internal virtual void SetData(string aData, bool aIsString) { }

		public int AsInt
		{
			get { int v; return int.TryParse(Value, NumberStyles.Integer, Inv, out v) ? v : (int)AsDouble; }
			set { SetData(value.ToString(Inv), false); }
		}
		public float AsFloat
		{
			get { return (float)AsDouble; }
			set { SetData(value.ToString(Inv), false); }
		}
		public double AsDouble
		{
			get { double v; return double.TryParse(Value, NumberStyles.Float, Inv, out v) ? v : 0d; }
			set { SetData(value.ToString(Inv), false); }
		}
		/// <summary>
		/// Text other than true or false, such as "1", gives false in this stub, whereas SimpleJSON
		/// returns true for any non-empty text it cannot parse as a bool.
		/// </summary>
		public bool AsBool
		{
			get { bool v; return bool.TryParse(Value, out v) && v; }
			set { SetData(value ? "true" : "false", false); }
		}
		public JSONClass AsObject { get { return this as JSONClass; } }

		public override string ToString() { return ""; }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return IsNull(d) ? null : d.Value; }

		// A missing key, a JSON null and a null reference all compare equal to null; a missing key
		// also equals "". A leaf compares by its text.
		static bool IsNull(JSONNode n) { return n is null || n is JSONLazyCreator || (n is JSONData && n.Value == null); }
		public static bool operator ==(JSONNode a, string b)
		{
			if (IsNull(a))
				return b == null || (b.Length == 0 && a is JSONLazyCreator);
			return b != null && a is JSONData && a.Value == b;
		}
		public static bool operator !=(JSONNode a, string b) { return !(a == b); }

		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON))
				return null;
			int i = 0;
			JSONNode node = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			if (i < aJSON.Length)
				throw new FormatException("JSON: unexpected '" + aJSON[i] + "' at " + i);
			return node;
		}

		static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		static void Expect(string s, ref int i, char c)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length || s[i] != c)
				throw new FormatException("JSON: expected '" + c + "' at " + i);
			i++;
		}

		static JSONNode ParseValue(string s, ref int i)
		{
			SkipSpace(s, ref i);
			if (i >= s.Length)
				throw new FormatException("JSON: unexpected end");
			char c = s[i];
			if (c == '{')
			{
				var obj = new JSONClass();
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == '}') { i++; return obj; }
				while (true)
				{
					SkipSpace(s, ref i);
					string key = ParseString(s, ref i);
					Expect(s, ref i, ':');
					obj.Add(key, ParseValue(s, ref i));
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					Expect(s, ref i, '}');
					return obj;
				}
			}
			if (c == '[')
			{
				var arr = new JSONArray();
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == ']') { i++; return arr; }
				while (true)
				{
					arr.Add(ParseValue(s, ref i));
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') { i++; continue; }
					Expect(s, ref i, ']');
					return arr;
				}
			}
			if (c == '"')
				return new JSONData(ParseString(s, ref i));
			// number, true, false or null
			int start = i;
			while (i < s.Length && ",:]} \t\r\n".IndexOf(s[i]) < 0)
				i++;
			string token = s.Substring(start, i - start);
			if (token.Length == 0)
				throw new FormatException("JSON: unexpected '" + c + "' at " + i);
			return new JSONData(token == "null" ? null : token, false);
		}

		static string ParseString(string s, ref int i)
		{
			if (i >= s.Length || s[i] != '"')
				throw new FormatException("JSON: expected a string at " + i);
			i++;
			var sb = new StringBuilder();
			while (true)
			{
				if (i >= s.Length)
					throw new FormatException("JSON: unterminated string");
				char c = s[i++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				char e = s[i++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
					default: sb.Append(e); break;
				}
			}
		}

		internal static string Quote(string s)
		{
			var sb = new StringBuilder("\"");
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.Append('"').ToString();
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON) { return JSONNode.Parse(aJSON); }
	}
}
