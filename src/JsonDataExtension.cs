using LitJson;

/// <summary>Reads a JSON number or numeric string as a number.</summary>
public static class JsonDataExtension
{
	/// <summary>The value under key, if the object has it.</summary>
	public static bool TryGetValue(this JsonData data, string key, out JsonData value)
	{
		value = data.IsObject && data.Keys.Contains(key) ? data[key] : null;
		return value != null;
	}

	public static int ToInt(this JsonData data)
	{
		return (int)data.ToLong();
	}

	public static long ToLong(this JsonData data)
	{
		if (data.IsInt) {
			return (int)data;
		}
		if (data.IsLong) {
			return (long)data;
		}
		if (data.IsDouble) {
			return (long)(double)data;
		}
		return long.Parse(data.ToString());
	}

	/// <summary>Reads a JSON boolean, or a number where non-zero is true.</summary>
	public static bool ToBoolean(this JsonData data)
	{
		if (data.IsBoolean) {
			return (bool)data;
		}
		return data.ToLong() != 0;
	}
}
