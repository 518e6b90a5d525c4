/*
 * Loads the game data from one JSON text and serves lookups by key from static collections;
 * lookups before InitGDEDataManager find nothing. Records are built in two passes so a field may
 * refer to any other record by its key, whatever their order in the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

// Game Data Editor data: Resources/gde_data.txt, one object per key; "_gdeSchema" names the class, data-class fields hold keys.
public static class GDEDataExtensions
{
	private static Dictionary<string, object> dataByKey = new Dictionary<string, object>();
	private static List<string> keys = new List<string>();

	/// <summary>
	/// Rebuilds both collections from scratch, so a second call replaces the data. A _gdeSchema of
	/// Car makes a GameDataEditor.GDECarData; a schema with no such class, a duplicate key or a
	/// property with no matching field throws.
	/// </summary>
	public static void InitGDEDataManager()
	{
		dataByKey = new Dictionary<string, object>();
		keys = new List<string>();
		using (JsonDocument doc = JsonDocument.Parse(Resources.Load<TextAsset>("gde_data").text))
		{
			foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
			{
				Type type = Type.GetType("GameDataEditor.GDE" + entry.Value.GetProperty("_gdeSchema").GetString() + "Data", true);
				object data = Activator.CreateInstance(type);
				// String fields start empty rather than null, so a string missing from the file
				// reads as empty.
				foreach (FieldInfo field in type.GetFields())
				{
					if (field.FieldType == typeof(string))
						field.SetValue(data, "");
				}
				type.GetField("Key").SetValue(data, entry.Name);
				dataByKey.Add(entry.Name, data);
				keys.Add(entry.Name);
			}
			// Second pass: fields are filled only now that every key has its object.
			foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
			{
				object data = dataByKey[entry.Name];
				foreach (JsonProperty value in entry.Value.EnumerateObject())
				{
					if (value.Name == "_gdeSchema")
						continue;
					FieldInfo field = data.GetType().GetField(value.Name);
					if (field == null)
						throw new FormatException(entry.Name + ": no field " + value.Name);
					field.SetValue(data, ReadValue(value.Value, field.FieldType));
				}
			}
		}
	}

	/// <summary>
	/// Reads a scalar, a Color from a four-number array, or a list with each element read by its
	/// generic argument; any other type is a key string resolved to its record, and an unknown key
	/// throws.
	/// </summary>
	private static object ReadValue(JsonElement value, Type type)
	{
		if (type == typeof(int))
			return value.GetInt32();
		if (type == typeof(float))
			return value.GetSingle();
		if (type == typeof(bool))
			return value.GetBoolean();
		if (type == typeof(string))
			return value.GetString();
		if (type == typeof(Color))
			return new Color(value[0].GetSingle(), value[1].GetSingle(), value[2].GetSingle(), value[3].GetSingle());
		if (typeof(IList).IsAssignableFrom(type))
		{
			IList list = (IList)Activator.CreateInstance(type);
			foreach (JsonElement item in value.EnumerateArray())
				list.Add(ReadValue(item, type.GetGenericArguments()[0]));
			return list;
		}
		return dataByKey[value.GetString()];
	}

	public static bool TryGetCustom<T>(string key, out T data)
	{
		object found;
		if (key != null && dataByKey.TryGetValue(key, out found) && found is T)
		{
			data = (T)found;
			return true;
		}
		data = default(T);
		return false;
	}

	public static T TryGetCustom<T>(string key)
	{
		T data;
		TryGetCustom(key, out data);
		return data;
	}

	/// <summary>
	/// Linear search by each element's Key field; null elements are skipped and no match gives
	/// default.
	/// </summary>
	public static T TryGetCustom<T>(this List<T> list, string key)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && GetKey(list[i]) == key)
				return list[i];
		}
		return default(T);
	}

	public static bool ExistKey(string key)
	{
		return key != null && dataByKey.ContainsKey(key);
	}

	/// <summary>
	/// Keys holding a record of type T, in file order.
	/// </summary>
	public static List<string> GetKeysList<T>()
	{
		List<string> result = new List<string>();
		for (int i = 0; i < keys.Count; i++)
		{
			if (dataByKey[keys[i]] is T)
				result.Add(keys[i]);
		}
		return result;
	}

	/// <summary>
	/// True for null or for a record whose Key is null or empty.
	/// </summary>
	public static bool IsNullOrEmpty<T>(this T data) where T : class
	{
		return data == null || string.IsNullOrEmpty(GetKey(data));
	}

	private static string GetKey(object data)
	{
		return (string)data.GetType().GetField("Key").GetValue(data);
	}
}
