// Stand-in for the Facebook SDK: FB.Feed prints the post it would share, and Facebook.MiniJSON's
// Json.Serialize writes dictionaries, lists, strings, numbers, bools and null as JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook
{
	public static class FB
	{
		/// <summary>
		/// Only logs the post as JSON; the SDK's Feed opens a share dialog for the player.
		/// </summary>
		public static void Feed(System.Collections.Generic.Dictionary<string, object> parameters)
		{
			Debug.Log("Facebook share: " + Json.Serialize(parameters));
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, obj);
			return sb.ToString();
		}

		static void Write(StringBuilder sb, object obj)
		{
			if (obj == null) sb.Append("null");
			else if (obj is bool b) sb.Append(b ? "true" : "false");
			else if (obj is string || obj is char) WriteString(sb, obj.ToString());
			else if (obj is IDictionary d)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry e in d)
				{
					if (!first) sb.Append(',');
					first = false;
					WriteString(sb, e.Key.ToString());
					sb.Append(':');
					Write(sb, e.Value);
				}
				sb.Append('}');
			}
			else if (obj is IEnumerable list)
			{
				sb.Append('[');
				bool first = true;
				foreach (object o in list)
				{
					if (!first) sb.Append(',');
					first = false;
					Write(sb, o);
				}
				sb.Append(']');
			}
			else if (obj is IConvertible c && !(obj is Enum)) sb.Append(c.ToString(CultureInfo.InvariantCulture));
			else WriteString(sb, obj.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char ch in s)
			{
				switch (ch)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4"));
					else sb.Append(ch);
					break;
				}
			}
			sb.Append('"');
		}
	}
}
