// Stand-in for SimpleJSON's JSONClass, JSONArray, JSONData and the node made for a missing key.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	// An object: keys keep their insertion order, so getKeyAt(i) and this[i] agree.
	public class JSONClass : JSONNode
	{
		List<string> m_Keys = new List<string>();
		Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get { JSONNode n; return m_Dict.TryGetValue(aKey, out n) ? n : new JSONLazyCreator(this, aKey); }
			set { Add(aKey, value); }
		}
		public override JSONNode this[int aIndex]
		{
			get { return aIndex < 0 || aIndex >= m_Keys.Count ? null : m_Dict[m_Keys[aIndex]]; }
		}
		public override int Count { get { return m_Keys.Count; } }

		public string getKeyAt(int aIndex) { return m_Keys[aIndex]; }

		public override void Add(string aKey, JSONNode aItem)
		{
			if (!m_Dict.ContainsKey(aKey))
				m_Keys.Add(aKey);
			m_Dict[aKey] = aItem;
		}

		public override string ToString()
		{
			var sb = new StringBuilder("{");
			for (int i = 0; i < m_Keys.Count; i++)
			{
				if (i > 0) sb.Append(',');
				JSONNode n = m_Dict[m_Keys[i]];
				sb.Append(Quote(m_Keys[i])).Append(':').Append((object)n == null ? "null" : n.ToString());
			}
			return sb.Append('}').ToString();
		}
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex < 0 || aIndex >= m_List.Count ? new JSONLazyCreator(this, null) : m_List[aIndex]; }
			// Writing past the end appends.
			set { if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value); else m_List[aIndex] = value; }
		}
		public override int Count { get { return m_List.Count; } }

		public override void Add(string aKey, JSONNode aItem) { m_List.Add(aItem); }
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_List.Count)
				return null;
			JSONNode n = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return n;
		}
		public override IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }

		public override string ToString()
		{
			var sb = new StringBuilder("[");
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0) sb.Append(',');
				sb.Append((object)m_List[i] == null ? "null" : m_List[i].ToString());
			}
			return sb.Append(']').ToString();
		}
	}

	// A leaf: a string, or the raw text of a number, true/false; null data is JSON null.
	public class JSONData : JSONNode
	{
		string m_Data;
		bool m_IsString;

		public JSONData(string aData) : this(aData, true) { }
		internal JSONData(string aData, bool aIsString) { SetData(aData, aIsString); }

		public override string Value { get { return m_Data; } set { SetData(value, true); } }
		internal override void SetData(string aData, bool aIsString)
		{
			m_Data = aData;
			m_IsString = aIsString;
		}

		public override string ToString()
		{
			if (m_Data == null) return "null";
			return m_IsString ? Quote(m_Data) : m_Data;
		}
	}

	// What reading a missing key or index gives: equal to null until written, and writing to it
	// (or to a node read through it) creates it in its parent, an object for a key, an array for
	// an index.
	class JSONLazyCreator : JSONNode
	{
		JSONNode m_Parent;
		string m_Key;

		public JSONLazyCreator(JSONNode aParent, string aKey)
		{
			m_Parent = aParent;
			m_Key = aKey;
		}

		void Set(JSONNode aNode)
		{
			if (m_Key == null)
				m_Parent.Add(aNode);
			else
				m_Parent.Add(m_Key, aNode);
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set { Add(aKey, value); }
		}
		public override JSONNode this[int aIndex]
		{
			get { return new JSONLazyCreator(this, null); }
			set { Add(value); }
		}

		public override void Add(string aKey, JSONNode aItem)
		{
			JSONNode n = aKey == null ? (JSONNode)new JSONArray() : new JSONClass();
			n.Add(aKey, aItem);
			Set(n);
		}
		internal override void SetData(string aData, bool aIsString) { Set(new JSONData(aData, aIsString)); }
	}
}
