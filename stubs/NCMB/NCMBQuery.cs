// Stand-in for NCMB.NCMBQuery<T>: a search of one data-store class run against NCMBStore.
// Conditions on one key share one condition set (a second WhereLessThan on the same key replaces
// the first); "objectId", "createDate" and "updateDate" name the system fields.
using System;
using System.Collections.Generic;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		internal readonly string ClassName;
		internal readonly Dictionary<string, Dictionary<string, object>> Where = new Dictionary<string, Dictionary<string, object>>();
		internal readonly List<KeyValuePair<string, bool>> Order = new List<KeyValuePair<string, bool>>();	// key, ascending

		public NCMBQuery(string className)
		{
			ClassName = className;
			Limit = 100;
		}

		/// <summary>
		/// This stub accepts any Limit, while NCMB's query throws when the value is below 1 or
		/// above 1000.
		/// </summary>
		public int Limit { get; set; }

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			Where[key] = new Dictionary<string, object> { { "$eq", value } };
			return this;
		}
		public NCMBQuery<T> WhereNotEqualTo(string key, object value) { return Add(key, "$ne", value); }
		public NCMBQuery<T> WhereLessThan(string key, object value) { return Add(key, "$lt", value); }
		public NCMBQuery<T> WhereLessThanOrEqualTo(string key, object value) { return Add(key, "$lte", value); }
		public NCMBQuery<T> WhereGreaterThanOrEqualTo(string key, object value) { return Add(key, "$gte", value); }
		public NCMBQuery<T> WhereContainedIn(string key, IEnumerable<object> values) { return Add(key, "$in", new List<object>(values)); }
		public NCMBQuery<T> WhereNotContainedIn(string key, IEnumerable<object> values) { return Add(key, "$nin", new List<object>(values)); }
		public NCMBQuery<T> WhereNearGeoPoint(string key, NCMBGeoPoint point) { return Add(key, "$nearSphere", point); }

		public NCMBQuery<T> OrderByAscending(string key) { Order.Clear(); return AddAscendingOrder(key); }
		public NCMBQuery<T> OrderByDescending(string key) { Order.Clear(); return AddDescendingOrder(key); }
		public NCMBQuery<T> AddAscendingOrder(string key) { Order.Add(new KeyValuePair<string, bool>(key, true)); return this; }
		public NCMBQuery<T> AddDescendingOrder(string key) { Order.Add(new KeyValuePair<string, bool>(key, false)); return this; }

		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			NCMBException e;
			List<NCMBObject> rows = NCMBStore.Find(ClassName, Where, Order, Limit, out e);
			List<T> list = e == null ? rows.ConvertAll(o => (T)o) : null;
			NCMBStore.Deliver(() => { if (callback != null) callback(list, e); });
		}

		public void CountAsync(NCMBCountCallback callback)
		{
			NCMBException e;
			List<NCMBObject> rows = NCMBStore.Find(ClassName, Where, null, int.MaxValue, out e);
			int count = e == null ? rows.Count : 0;
			NCMBStore.Deliver(() => { if (callback != null) callback(count, e); });
		}

		private NCMBQuery<T> Add(string key, string op, object value)
		{
			Dictionary<string, object> cond;
			if (!Where.TryGetValue(key, out cond) || cond.ContainsKey("$eq")) {
				Where[key] = cond = new Dictionary<string, object>();
			}
			cond[op] = value;
			return this;
		}
	}
}
