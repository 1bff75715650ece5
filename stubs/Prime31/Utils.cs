// Stand-in for Prime31's Utils: logObject writes an object, list or dictionary to the log.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public static class Utils {
		public static void logObject(object obj) {
			Debug.Log(describe(obj));
		}

		static string describe(object obj) {
			if (obj == null)
				return "null";
			if (obj is string)
				return (string)obj;
			IDictionary dict = obj as IDictionary;
			if (dict != null) {
				List<string> parts = new List<string>();
				foreach (DictionaryEntry e in dict)
					parts.Add(e.Key + ": " + describe(e.Value));
				return "{ " + string.Join(", ", parts) + " }";
			}
			IEnumerable list = obj as IEnumerable;
			if (list != null) {
				List<string> parts = new List<string>();
				foreach (object o in list)
					parts.Add(describe(o));
				return "[ " + string.Join(", ", parts) + " ]";
			}
			return obj.ToString();
		}
	}
}
