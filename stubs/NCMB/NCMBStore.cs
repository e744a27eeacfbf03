// Stand-in for the NCMB cloud data store that the SDK talks to: an in-memory store (per class
// name, rows as dictionaries) that NCMBObject.SaveAsync and NCMBQuery use. Each call runs its
// store operation at once and hands its callback to the main thread: a hidden GameObject's Update
// (made on first use, again after PlayerLoop.Reset destroyed it) calls it on the next frame.
// Clear and FailNext are not NCMB API: only tests call them (to start empty, to try error paths).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NCMB
{
	public static class NCMBStore
	{
		private class Row
		{
			public string Id;
			public DateTime Created;
			public DateTime Updated;
			public Dictionary<string, object> Fields;
		}

		private static readonly Dictionary<string, List<Row>> sTables = new Dictionary<string, List<Row>>();
		private static int sFailCount;
		private static NCMBCallbackRunner sRunner;

		/// <summary>Empties every class (tests only).</summary>
		public static void Clear()
		{
			sTables.Clear();
			sFailCount = 0;
		}

		/// <summary>Makes the next count operations (save, find, count) fail (tests only).</summary>
		public static void FailNext(int count)
		{
			sFailCount = count;
		}

		internal static void Deliver(Action callback)
		{
			if (sRunner == null) {
				GameObject go = new GameObject("NCMBCallbackRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				sRunner = go.AddComponent<NCMBCallbackRunner>();
			}
			sRunner.Pending.Enqueue(callback);
		}

		private static NCMBException Fail()
		{
			if (sFailCount <= 0) {
				return null;
			}
			sFailCount--;
			return new NCMBException("network error");
		}

		private static List<Row> Table(string className)
		{
			List<Row> rows;
			if (!sTables.TryGetValue(className, out rows)) {
				sTables[className] = rows = new List<Row>();
			}
			return rows;
		}

		internal static NCMBException Save(NCMBObject obj)
		{
			NCMBException e = Fail();
			if (e != null) {
				return e;
			}
			DateTime now = DateTime.UtcNow;
			List<Row> rows = Table(obj.ClassName);
			Row row;
			if (obj.ObjectId == null) {
				row = new Row { Id = Guid.NewGuid().ToString("N").Substring(0, 16), Created = now, Fields = new Dictionary<string, object>(obj.Fields) };
				rows.Add(row);
			}
			else {
				row = rows.Find(r => r.Id == obj.ObjectId);
				if (row == null) {
					return new NCMBException("no object " + obj.ObjectId + " in " + obj.ClassName);
				}
				foreach (string key in obj.Dirty) {
					row.Fields[key] = obj.Fields[key];
				}
				foreach (KeyValuePair<string, double> inc in obj.Increments) {
					object old;
					row.Fields.TryGetValue(inc.Key, out old);
					row.Fields[inc.Key] = (old is double || old is float) ? (object)(Convert.ToDouble(old) + inc.Value) : Convert.ToInt64(old ?? 0) + (long)inc.Value;
				}
			}
			row.Updated = now;
			obj.Dirty.Clear();
			obj.Increments.Clear();
			obj.ObjectId = row.Id;
			obj.CreateDate = row.Created;
			obj.UpdateDate = row.Updated;
			return null;
		}

		internal static List<NCMBObject> Find(string className, Dictionary<string, Dictionary<string, object>> where, List<KeyValuePair<string, bool>> order, int limit, out NCMBException e)
		{
			e = Fail();
			if (e != null) {
				return null;
			}
			IEnumerable<Row> found = Table(className).Where(r => where.All(w => Match(Get(r, w.Key), w.Value)));
			KeyValuePair<string, Dictionary<string, object>> near = where.FirstOrDefault(w => w.Value.ContainsKey("$nearSphere"));
			if (near.Key != null) {
				NCMBGeoPoint p = (NCMBGeoPoint)near.Value["$nearSphere"];
				found = found.OrderBy(r => ((NCMBGeoPoint)Get(r, near.Key)).RadiansTo(p));
			}
			else if (order != null && order.Count > 0) {
				List<Row> list = found.ToList();
				Comparison<Row> comp = (a, b) => {
					foreach (KeyValuePair<string, bool> o in order) {
						int c = Compare(Get(a, o.Key), Get(b, o.Key));
						if (c != 0) {
							return o.Value ? c : -c;
						}
					}
					return 0;
				};
				found = list.OrderBy(r => r, Comparer<Row>.Create(comp));	// stable: ties keep save order
			}
			return found.Take(Math.Max(limit, 0)).Select(r => new NCMBObject(className) {
				Fields = new Dictionary<string, object>(r.Fields), ObjectId = r.Id, CreateDate = r.Created, UpdateDate = r.Updated
			}).ToList();
		}

		private static object Get(Row row, string key)
		{
			switch (key) {
				case "objectId": return row.Id;
				case "createDate": return row.Created;
				case "updateDate": return row.Updated;
			}
			object value;
			return row.Fields.TryGetValue(key, out value) ? value : null;
		}

		private static bool Match(object value, Dictionary<string, object> cond)
		{
			foreach (KeyValuePair<string, object> c in cond) {
				bool ok;
				switch (c.Key) {
					case "$eq": ok = value != null && Compare(value, c.Value) == 0; break;
					case "$ne": ok = value == null || Compare(value, c.Value) != 0; break;	// rows without the field match
					case "$lt": ok = Comparable(value, c.Value) && Compare(value, c.Value) < 0; break;
					case "$lte": ok = Comparable(value, c.Value) && Compare(value, c.Value) <= 0; break;
					case "$gt": ok = Comparable(value, c.Value) && Compare(value, c.Value) > 0; break;
					case "$gte": ok = Comparable(value, c.Value) && Compare(value, c.Value) >= 0; break;
					case "$in": ok = value != null && ((List<object>)c.Value).Any(v => Compare(value, v) == 0); break;
					case "$nin": ok = value == null || !((List<object>)c.Value).Any(v => Compare(value, v) == 0); break;
					case "$nearSphere": ok = value is NCMBGeoPoint; break;
					default: ok = false; break;
				}
				if (!ok) {
					return false;
				}
			}
			return true;
		}

		private static bool IsNumber(object v)
		{
			return v is int || v is long || v is float || v is double || v is short || v is byte || v is decimal;
		}

		// a float is read as the decimal it was written as (0.7f is 0.7, as the server sees it)
		private static double Number(object v)
		{
			return v is float ? (double)(decimal)(float)v : Convert.ToDouble(v);
		}

		private static bool Comparable(object a, object b)
		{
			return (IsNumber(a) && IsNumber(b)) || (a is string && b is string) || (a is DateTime && b is DateTime);
		}

		// numbers by value, strings ordinal, dates by time; a missing value sorts first
		private static int Compare(object a, object b)
		{
			if (a == null || b == null) {
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			}
			if (IsNumber(a) && IsNumber(b)) {
				return Number(a).CompareTo(Number(b));
			}
			if (a is string && b is string) {
				return string.CompareOrdinal((string)a, (string)b);
			}
			if (a is DateTime && b is DateTime) {
				return ((DateTime)a).CompareTo((DateTime)b);
			}
			return a.Equals(b) ? 0 : string.CompareOrdinal(a.GetType().Name, b.GetType().Name) | 1;
		}
	}

	// the hidden object whose Update hands NCMB callbacks to the main thread
	internal sealed class NCMBCallbackRunner : MonoBehaviour
	{
		internal readonly Queue<Action> Pending = new Queue<Action>();

		void Update()
		{
			for (int n = Pending.Count; n > 0; n--) {
				Pending.Dequeue()();
			}
		}
	}
}
