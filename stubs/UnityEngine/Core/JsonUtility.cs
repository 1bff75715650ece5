// Stand-in for Unity's JsonUtility: public and [SerializeField] fields only, never properties; System.Text.Json writes the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? string.Empty : Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint, TypeInfoResolver = new DefaultJsonTypeInfoResolver() });
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			object obj = Activator.CreateInstance(type, true);
			Read(JsonNode.Parse(json).AsObject(), obj);
			return obj;
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			// Private [SerializeField] fields declared in a base class are not picked up, because
			// GetFields returns no private members of base types; Unity serializes them.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					yield return f;
		}

		static JsonObject Write(object obj)
		{
			var o = new JsonObject();
			foreach (FieldInfo f in Fields(obj.GetType())) o[f.Name] = Value(f.GetValue(obj), f.FieldType);
			return o;
		}

		static JsonNode Value(object v, Type t)
		{
			if (t.IsEnum) return JsonValue.Create(System.Convert.ToInt32(v));
			// A null field of a class type is written here as JSON null, whereas Unity writes an
			// object holding that class's default field values.
			if (v == null) return t == typeof(string) ? JsonValue.Create(string.Empty) : (typeof(IList).IsAssignableFrom(t) ? new JsonArray() : null);
			if (v is string || t.IsPrimitive) return JsonSerializer.SerializeToNode(v, t);
			if (v is IList list)
			{
				var a = new JsonArray();
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				foreach (object item in list) a.Add(Value(item, e));
				return a;
			}
			return Write(v);
		}

		static void Read(JsonObject json, object obj)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
				if (json.TryGetPropertyValue(f.Name, out JsonNode node) && node != null) f.SetValue(obj, Convert(node, f.FieldType));
		}

		static object Convert(JsonNode node, Type t)
		{
			if (t.IsEnum) return Enum.ToObject(t, node.GetValue<int>());
			if (t == typeof(string)) return node.GetValue<string>();
			if (t.IsPrimitive) return node.AsValue().Deserialize(t);
			if (t.IsArray || typeof(IList).IsAssignableFrom(t))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				JsonArray a = node.AsArray();
				IList list = t.IsArray ? Array.CreateInstance(e, a.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < a.Count; i++)
					if (t.IsArray) list[i] = Convert(a[i], e); else list.Add(Convert(a[i], e));
				return list;
			}
			object obj = Activator.CreateInstance(t, true);
			Read(node.AsObject(), obj);
			return obj;
		}
	}
}
