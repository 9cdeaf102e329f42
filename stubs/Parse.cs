// Stand-in for the Parse client that the level server is reached through: objects and queries
// over a small store in memory, one list of records per class name. Saves and finds complete on
// another thread, as the real client's tasks do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		internal static readonly Dictionary<string, List<Dictionary<string, object>>> store = new Dictionary<string, List<Dictionary<string, object>>>();

		readonly string className;
		internal Dictionary<string, object> data = new Dictionary<string, object>();
		internal Dictionary<string, object> record;

		public ParseObject(string className)
		{
			this.className = className;
		}

		public object this[string key]
		{
			get { return data[key]; }
			set { data[key] = value; }
		}

		public T Get<T>(string key)
		{
			object v = data[key];
			return v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
		}

		public void Increment(string key)
		{
			data[key] = (data.TryGetValue(key, out object v) ? Convert.ToInt64(v) : 0L) + 1;
		}

		// The stored record keeps the values as they are at the save.
		public Task SaveAsync()
		{
			Dictionary<string, object> copy = new Dictionary<string, object>(data);
			return Task.Run(() =>
			{
				lock (store)
				{
					if (record == null)
					{
						record = new Dictionary<string, object>();
						if (!store.ContainsKey(className)) store[className] = new List<Dictionary<string, object>>();
						store[className].Add(record);
					}
					record.Clear();
					foreach (KeyValuePair<string, object> kv in copy) record[kv.Key] = kv.Value;
				}
			});
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly List<KeyValuePair<string, object>> conditions = new List<KeyValuePair<string, object>>();

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			conditions.Add(new KeyValuePair<string, object>(key, value));
			return this;
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.Run(() =>
			{
				lock (ParseObject.store)
				{
					if (!ParseObject.store.TryGetValue(className, out List<Dictionary<string, object>> records)) return Enumerable.Empty<T>();
					return records
						.Where(r => conditions.All(c => r.TryGetValue(c.Key, out object v) && Equals(v, c.Value)))
						.Select(r => (T)new ParseObject(className) { data = new Dictionary<string, object>(r), record = r })
						.ToList()
						.AsEnumerable();
				}
			});
		}
	}
}
