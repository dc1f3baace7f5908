/*
 * JSON text for the game's saved values, over Newtonsoft. An empty or missing text reads as the
 * type's default (null for classes), as a fresh install has no saved data.
 */
using Newtonsoft.Json;

public static class Json
{
	public static string Serialize(object value)
	{
		return JsonConvert.SerializeObject(value);
	}

	public static T Deserialize<T>(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return default(T);
		}
		return JsonConvert.DeserializeObject<T>(json);
	}
}
