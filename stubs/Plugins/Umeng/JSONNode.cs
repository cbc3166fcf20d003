// Stand-in for the JSON node classes the Umeng plug-in ships and src/Umeng/JSONObject.cs and JSON.cs build on:
// JSONNode (the base, with a real Parse), JSONNodeType, JSONNull, JSONLazyCreator (what reading a missing key
// gives: it equals null and, once assigned to, puts a new object or array under that key), and the value
// nodes Parse makes (JSONArray, JSONString, JSONNumber, JSONBool).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Umeng
{
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
    }

    public abstract class JSONNode
    {
        public abstract JSONNodeType Tag { get; }

        public virtual bool IsObject { get { return false; } }
        public virtual bool IsArray { get { return false; } }
        public virtual bool IsNull { get { return false; } }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual int Count { get { return 0; } }

        /// <summary>The text of a value node ("" for objects and arrays).</summary>
        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual void Add(JSONNode aItem)
        {
            Add("", aItem);
        }

        public virtual JSONNode Remove(string aKey)
        {
            return null;
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public virtual double AsDouble
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
        }

        public virtual float AsFloat { get { return (float)AsDouble; } }
        public virtual int AsInt { get { return (int)AsDouble; } }

        /// <summary>
        /// Text that is neither "true" nor "false" falls back to the number here, so "yes" gives
        /// false, whereas the plug-in's JSONNode gives true for any non-empty text.
        /// </summary>
        public virtual bool AsBool
        {
            get
            {
                bool b;
                return bool.TryParse(Value, out b) ? b : AsDouble != 0.0;
            }
        }

        public JSONObject AsObject { get { return this as JSONObject; } }

        /// <summary>Indented form, each level by aIndent.</summary>
        public string ToString(string aIndent)
        {
            return ToString(aIndent, "");
        }

        internal virtual string ToString(string aIndent, string aPrefix)
        {
            return ToString();
        }

        /// <summary>Binary form: a JSONNodeType byte, then the node's content.</summary>
        public abstract void Serialize(BinaryWriter aWriter);

        /// <summary>The text of a JSON string literal without its quotes.</summary>
        public static string Escape(string aText)
        {
            var sb = new StringBuilder();
            foreach (char c in aText ?? "")
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>Reads JSON text into nodes; malformed text throws FormatException.</summary>
        public static JSONNode Parse(string aJSON)
        {
            var parser = new Parser(aJSON ?? "");
            parser.SkipSpace();
            JSONNode root = parser.ReadValue();
            parser.SkipSpace();
            if (!parser.AtEnd) throw parser.Error("unexpected text after the value");
            return root;
        }

        /// <summary>A missing key (JSONLazyCreator) and JSONNull equal null.</summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = ReferenceEquals(a, null) || a is JSONNull || a is JSONLazyCreator;
            bool bNull = ReferenceEquals(b, null) || b is JSONNull || b is JSONLazyCreator;
            return aNull && bNull;
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        sealed class Parser
        {
            readonly string m_Text;
            int m_Pos;

            internal Parser(string text)
            {
                m_Text = text;
            }

            internal bool AtEnd { get { return m_Pos >= m_Text.Length; } }

            internal FormatException Error(string what)
            {
                return new FormatException("JSON: " + what + " at " + m_Pos);
            }

            internal void SkipSpace()
            {
                while (!AtEnd && char.IsWhiteSpace(m_Text[m_Pos])) m_Pos++;
            }

            internal JSONNode ReadValue()
            {
                if (AtEnd) throw Error("value expected");
                char c = m_Text[m_Pos];
                if (c == '{') return ReadObject();
                if (c == '[') return ReadArray();
                if (c == '"') return new JSONString(ReadString());
                if (Word("true")) return new JSONBool(true);
                if (Word("false")) return new JSONBool(false);
                if (Word("null")) return new JSONNull();
                if (c == '-' || char.IsDigit(c)) return ReadNumber();
                throw Error("unexpected '" + c + "'");
            }

            bool Word(string word)
            {
                if (string.CompareOrdinal(m_Text, m_Pos, word, 0, word.Length) != 0) return false;
                m_Pos += word.Length;
                return true;
            }

            void Expect(char c)
            {
                SkipSpace();
                if (AtEnd || m_Text[m_Pos] != c) throw Error("'" + c + "' expected");
                m_Pos++;
            }

            bool Next(char c)
            {
                SkipSpace();
                if (!AtEnd && m_Text[m_Pos] == c)
                {
                    m_Pos++;
                    return true;
                }
                return false;
            }

            JSONNode ReadObject()
            {
                var obj = new JSONObject();
                m_Pos++;
                if (Next('}')) return obj;
                do
                {
                    SkipSpace();
                    if (AtEnd || m_Text[m_Pos] != '"') throw Error("key expected");
                    string key = ReadString();
                    Expect(':');
                    SkipSpace();
                    obj[key] = ReadValue();
                } while (Next(','));
                Expect('}');
                return obj;
            }

            JSONNode ReadArray()
            {
                var array = new JSONArray();
                m_Pos++;
                if (Next(']')) return array;
                do
                {
                    SkipSpace();
                    array.Add(ReadValue());
                } while (Next(','));
                Expect(']');
                return array;
            }

            string ReadString()
            {
                var sb = new StringBuilder();
                m_Pos++;
                while (true)
                {
                    if (AtEnd) throw Error("unterminated string");
                    char c = m_Text[m_Pos++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\')
                    {
                        sb.Append(c);
                        continue;
                    }
                    if (AtEnd) throw Error("unterminated string");
                    char e = m_Text[m_Pos++];
                    switch (e)
                    {
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        case '/': sb.Append('/'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            int code;
                            if (m_Pos + 4 > m_Text.Length ||
                                !int.TryParse(m_Text.Substring(m_Pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                                throw Error("bad \\u escape");
                            sb.Append((char)code);
                            m_Pos += 4;
                            break;
                        default: throw Error("bad escape \\" + e);
                    }
                }
            }

            JSONNode ReadNumber()
            {
                int start = m_Pos;
                while (!AtEnd && "+-0123456789.eE".IndexOf(m_Text[m_Pos]) >= 0) m_Pos++;
                double d;
                if (!double.TryParse(m_Text.Substring(start, m_Pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    m_Pos = start;
                    throw Error("bad number");
                }
                return new JSONNumber(d);
            }
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNodeType Tag { get { return JSONNodeType.Array; } }
        public override bool IsArray { get { return true; } }
        public override int Count { get { return m_List.Count; } }

        public override JSONNode this[int aIndex]
        {
            // An index out of range gives plain null here, where the plug-in's JSONArray gives a
            // JSONLazyCreator. Both compare equal to null, but nothing can be assigned through
            // this one, and indexing it again throws a NullReferenceException.
            get { return aIndex < 0 || aIndex >= m_List.Count ? null : m_List[aIndex]; }
            set
            {
                if (value == null) value = new JSONNull();
                if (aIndex < 0 || aIndex >= m_List.Count) m_List.Add(value);
                else m_List[aIndex] = value;
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return null; }
            set { Add(value); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem == null ? new JSONNull() : aItem);
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_List.Count) return null;
            JSONNode item = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return item;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            for (int i = 0; i < m_List.Count; i++)
                if (ReferenceEquals(m_List[i], aNode))
                {
                    m_List.RemoveAt(i);
                    return aNode;
                }
            return null;
        }

        public override IEnumerable<JSONNode> Children { get { return m_List; } }

        public override string ToString()
        {
            var sb = new StringBuilder("[");
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(m_List[i].ToString());
            }
            return sb.Append(']').ToString();
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            var sb = new StringBuilder("[ ");
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append('\n').Append(aPrefix).Append(aIndent).Append(m_List[i].ToString(aIndent, aPrefix + aIndent));
            }
            return sb.Append('\n').Append(aPrefix).Append(']').ToString();
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONNodeType.Array);
            aWriter.Write(m_List.Count);
            foreach (JSONNode node in m_List) node.Serialize(aWriter);
        }
    }

    public class JSONString : JSONNode
    {
        string m_Data;

        public JSONString(string aData)
        {
            m_Data = aData ?? "";
        }

        public override JSONNodeType Tag { get { return JSONNodeType.String; } }

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value ?? ""; }
        }

        public override string ToString()
        {
            return "\"" + Escape(m_Data) + "\"";
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONNodeType.String);
            aWriter.Write(m_Data);
        }
    }

    public class JSONNumber : JSONNode
    {
        double m_Data;

        public JSONNumber(double aData)
        {
            m_Data = aData;
        }

        public override JSONNodeType Tag { get { return JSONNodeType.Number; } }

        public override string Value
        {
            get { return m_Data.ToString("R", CultureInfo.InvariantCulture); }
            set
            {
                double d;
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) m_Data = d;
            }
        }

        public override double AsDouble { get { return m_Data; } }

        public override string ToString()
        {
            return Value;
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONNodeType.Number);
            aWriter.Write(m_Data);
        }
    }

    public class JSONBool : JSONNode
    {
        bool m_Data;

        public JSONBool(bool aData)
        {
            m_Data = aData;
        }

        public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }

        public override string Value
        {
            get { return m_Data ? "true" : "false"; }
            set
            {
                bool b;
                if (bool.TryParse(value, out b)) m_Data = b;
            }
        }

        public override bool AsBool { get { return m_Data; } }

        public override string ToString()
        {
            return Value;
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONNodeType.Boolean);
            aWriter.Write(m_Data);
        }
    }

    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }
        public override bool IsNull { get { return true; } }

        public override string Value
        {
            get { return "null"; }
            set { }
        }

        public override bool AsBool { get { return false; } }

        public override string ToString()
        {
            return "null";
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONNodeType.NullValue);
        }
    }

    /// <summary>What a missing key reads as: equal to null until something is assigned through it, which then
    /// stores a new object (by key) or array (by index or Add) under the key it stands for.</summary>
    public class JSONLazyCreator : JSONNode
    {
        readonly JSONNode m_Node;
        readonly string m_Key;

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        public override JSONNodeType Tag { get { return JSONNodeType.None; } }

        void Set(JSONNode aValue)
        {
            m_Node[m_Key] = aValue;
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set
            {
                var obj = new JSONObject();
                obj.Add(aKey, value);
                Set(obj);
            }
        }

        public override JSONNode this[int aIndex]
        {
            // Gives plain null here, where the plug-in's JSONLazyCreator gives another lazy
            // creator, so indexing the result again throws a NullReferenceException instead of
            // giving a node equal to null.
            get { return null; }
            set
            {
                var array = new JSONArray();
                array.Add(value);
                Set(array);
            }
        }

        public override void Add(JSONNode aItem)
        {
            var array = new JSONArray();
            array.Add(aItem);
            Set(array);
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            var obj = new JSONObject();
            obj.Add(aKey, aItem);
            Set(obj);
        }

        public override string ToString()
        {
            return "";
        }

        public override void Serialize(BinaryWriter aWriter)
        {
        }
    }
}
