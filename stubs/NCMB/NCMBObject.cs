// Stand-in for NCMB.NCMBObject: one row of a data-store class (table), kept in NCMBStore.
// The indexer and Increment change the local copy; SaveAsync sends the changed fields (an
// Increment as an atomic add on the stored value) and assigns ObjectId, CreateDate, UpdateDate.
using System;
using System.Collections.Generic;

namespace NCMB
{
	public class NCMBObject
	{
		internal readonly string ClassName;
		internal Dictionary<string, object> Fields = new Dictionary<string, object>();
		internal readonly HashSet<string> Dirty = new HashSet<string>();
		internal readonly Dictionary<string, double> Increments = new Dictionary<string, double>();

		public NCMBObject(string className)
		{
			ClassName = className;
		}

		public string ObjectId { get; internal set; }
		public DateTime? CreateDate { get; internal set; }
		public DateTime? UpdateDate { get; internal set; }

		public object this[string key]
		{
			get
			{
				object value;
				if (!Fields.TryGetValue(key, out value)) {
					throw new KeyNotFoundException("NCMBObject has no field " + key);
				}
				return value;
			}
			set
			{
				Fields[key] = value;
				Dirty.Add(key);
				Increments.Remove(key);
			}
		}

		public bool ContainsKey(string key)
		{
			return Fields.ContainsKey(key);
		}

		// the local value changes at once; the save adds amount to the stored value
		public void Increment(string key, long amount)
		{
			object old;
			Fields.TryGetValue(key, out old);
			Fields[key] = (old is double || old is float) ? (object)(Convert.ToDouble(old) + amount) : Convert.ToInt64(old ?? 0) + amount;
			if (Dirty.Contains(key)) {
				return;							// a value set before is sent whole
			}
			double sum;
			Increments.TryGetValue(key, out sum);
			Increments[key] = sum + amount;
		}

		public void SaveAsync(NCMBCallback callback)
		{
			NCMBException e = NCMBStore.Save(this);
			NCMBStore.Deliver(() => { if (callback != null) callback(e); });
		}
	}
}
