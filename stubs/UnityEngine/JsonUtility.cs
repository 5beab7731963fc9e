// Stand-in for the Unity engine (UnityEngine): JsonUtility.FromJson, reading JSON (System.Text.Json's
// JsonDocument) into the public and [SerializeField] fields of a class or struct: primitives, strings,
// enums as numbers, arrays, List<T> and nested objects. Fields missing from the JSON keep the value the
// type's constructor gave them. Bad JSON throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public static partial class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json)) return default;
			using JsonDocument doc = JsonDocument.Parse(json);
			if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
			return (T)Read(doc.RootElement, typeof(T));
		}

		static object Read(JsonElement e, Type t)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Null: return null;
				case JsonValueKind.String: return t == typeof(string) ? e.GetString() : throw Mismatch(e, t);
				case JsonValueKind.True:
				case JsonValueKind.False: return t == typeof(bool) ? e.GetBoolean() : throw Mismatch(e, t);
				case JsonValueKind.Number:
					if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
					if (!t.IsPrimitive || t == typeof(bool)) throw Mismatch(e, t);
					return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
				case JsonValueKind.Array:
					Type item = t.IsArray ? t.GetElementType()
						: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : throw Mismatch(e, t);
					IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
					foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, item));
					if (!t.IsArray) return list;
					Array array = Array.CreateInstance(item, list.Count);
					list.CopyTo(array, 0);
					return array;
				default:
					if (t.IsPrimitive || t == typeof(string) || t.IsEnum) throw Mismatch(e, t);
					// Nested classes and structs are filled whether or not they are marked
					// [Serializable]; Unity's JsonUtility leaves fields of such unmarked types
					// unset.
					object obj = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
						? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
					for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
					{
						foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
								&& e.TryGetProperty(f.Name, out JsonElement v))
							{
								f.SetValue(obj, Read(v, f.FieldType));
							}
						}
					}
					return obj;
			}
		}

		static ArgumentException Mismatch(JsonElement e, Type t) =>
			new ArgumentException("JSON parse error: " + e.ValueKind + " value for a field of type " + t.Name);
	}
}
