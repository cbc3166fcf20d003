/*
 * Implements a JSON object node that holds child JSONNode values by string key. Reads of missing
 * keys return a lazy placeholder, and null stores become JSONNull. Integer access walks the map in
 * its enumeration order. Output is compact or indented text from ToString, or binary from
 * Serialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Umeng
{
	public class JSONObject : JSONNode, IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public JSONObject()
		{
		}
		public override JSONNodeType Tag {
			get {
				return JSONNodeType.Object;
			}
		}
		public override bool IsObject {
			get {
				return true;
			}
		}

		/// <summary>
		/// A missing key returns a new JSONLazyCreator built with this object and the key, not
		/// null. Setting an existing key replaces its node.
		/// </summary>
		public override JSONNode this[string aKey] {
			get {
				if (m_Dict.ContainsKey (aKey))
					return m_Dict [aKey];
				else
					return new JSONLazyCreator (this, aKey);
			}
			set {
				if (value == null)
					value = new JSONNull ();
				if (m_Dict.ContainsKey (aKey))
					m_Dict [aKey] = value;
				else
					m_Dict.Add (aKey, value);
			}
		}
		/// <summary>
		/// Out-of-range reads return null and out-of-range writes are ignored. In range, ElementAt
		/// walks the map up to the index on each call.
		/// </summary>
		public override JSONNode this[int aIndex] {
			get {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
                return m_Dict.ElementAt(aIndex).Value;
            }
			set {
				if (value == null)
					value = new JSONNull ();
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
                string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict [key] = value;
			}
		}

		public override int Count {
			get {
				return m_Dict.Count;
			}
		}

		/// <summary>
		/// A null or empty key gets a new GUID string as its key, so the item is still stored. A
		/// repeated key replaces the old node.
		/// </summary>
		public override void Add (string aKey, JSONNode aItem)
		{
			if (aItem == null)
				aItem = new JSONNull ();

			if (!string.IsNullOrEmpty (aKey)) {
				if (m_Dict.ContainsKey (aKey))
					m_Dict [aKey] = aItem;
				else
					m_Dict.Add (aKey, aItem);
			} else
				m_Dict.Add (Guid.NewGuid ().ToString (), aItem);
		}

		public override JSONNode Remove (string aKey)
		{
			if (!m_Dict.ContainsKey (aKey))
				return null;
			JSONNode tmp = m_Dict [aKey];
			m_Dict.Remove (aKey);
			return tmp;
		}

		public override JSONNode Remove (int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
            var item = m_Dict.ElementAt(aIndex);
            m_Dict.Remove(item.Key);
			return item.Value;
		}

		/// <summary>
		/// First throws when no entry holds the node, and the catch turns that into null. Only the
		/// first matching entry is removed.
		/// </summary>
		public override JSONNode Remove (JSONNode aNode)
		{
            try{
                KeyValuePair<string,JSONNode> item = (from k in m_Dict where k.Value == aNode select k).First();
                m_Dict.Remove(item.Key);
                return aNode;
            }catch{
                return null;
            }
			
		}

		public override IEnumerable<JSONNode> Children {
			get {
				foreach (KeyValuePair<string,JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		

		
        public IEnumerator GetEnumerator()
		{
			foreach (KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString ()
		{
			string s = "{";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				// After "{" the length is 1, so the first pair gets no separator. For example,
				// once "{\"a\":1" is written, length 6 exceeds 2 and ", " goes before the next
				// pair.
				if (s.Length > 2)
					s += ", ";
				s += "\"" + JSONNode.Escape (N.Key) + "\":" + N.Value.ToString ();
			}
			s += "}";
			return s;
		}

		internal override string ToString (string aIndent, string aPrefix)
		{
			string s = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				if (s.Length > 3)
					s += ", ";
				s += "\n" + aPrefix + aIndent + "\"" + JSONNode.Escape (N.Key) + "\" : ";
				s += N.Value.ToString (aIndent, aPrefix + aIndent);
			}
			s += "\n" + aPrefix + "}";
			return s;
		}

		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// A reader must consume the tag byte, then the int count, then each key string
			// followed by its child, in that order.
			aWriter.Write ((byte)JSONNodeType.Object);
			aWriter.Write (m_Dict.Count);
			foreach (string K in m_Dict.Keys) {
				aWriter.Write (K);
				m_Dict [K].Serialize (aWriter);
			}
		}

	}

}
