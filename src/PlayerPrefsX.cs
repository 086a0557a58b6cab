/*
 * Round-trips Unity values through PlayerPrefs strings. Each Set method formats its value and
 * stores it with SetString, and each Get method splits the stored string back apart. The array
 * writers all start from ArrayHeader, and the array readers all go through GetStoredArray.
 * GetStoredArray yields null when the key is missing or tagged with another ArrayType, and the
 * reader then returns Filled(defaultValue, defaultSize) instead. Single vectors and rotations
 * carry no header, so they fall back to the default only when the key is absent.
 */
using UnityEngine;
using System.Globalization;
using System.Text;

// Saves vectors, rotations and arrays in PlayerPrefs, each value as one string of fields joined by
// '|'. Floats are written with "R" in the invariant culture, so they read back exactly. An array
// starts with its ArrayType (as a number) and its length, e.g. "5|2|1|2|3|4|5|6" for two Vector3.
public static class PlayerPrefsX
{
	/// <summary>
	/// The one separator in every format. Only string arrays may hold it inside their data, because
	/// their text is cut by lengths, not split.
	/// </summary>
	static char separator = '|';

	public static void SetVector3 (string key, Vector3 vector)
	{
		PlayerPrefs.SetString(key, FloatToString(vector.x) + separator + FloatToString(vector.y) + separator + FloatToString(vector.z));
	}

	public static Vector3 GetVector3 (string key, Vector3 defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		string[] parts = PlayerPrefs.GetString(key).Split(separator);
		// A key that exists but holds fewer than three fields, or a field that is not a float,
		// throws here rather than giving the default.
		return new Vector3(StringToFloat(parts[0]), StringToFloat(parts[1]), StringToFloat(parts[2]));
	}

	public static void SetQuaternion (string key, Quaternion rotation)
	{
		PlayerPrefs.SetString(key, FloatToString(rotation.x) + separator + FloatToString(rotation.y) + separator + FloatToString(rotation.z) + separator + FloatToString(rotation.w));
	}

	public static Quaternion GetQuaternion (string key, Quaternion defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		string[] parts = PlayerPrefs.GetString(key).Split(separator);
		return new Quaternion(StringToFloat(parts[0]), StringToFloat(parts[1]), StringToFloat(parts[2]), StringToFloat(parts[3]));
	}

	public static void SetIntArray (string key, int[] intArray)
	{
		StringBuilder stored = ArrayHeader(ArrayType.Int32, intArray.Length);
		for (int i = 0; i < intArray.Length; i++)
			stored.Append(separator).Append(intArray[i].ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString(key, stored.ToString());
	}

	public static int[] GetIntArray (string key, int defaultValue, int defaultSize)
	{
		// With int.MaxValue as the limit every field is split apart: parts[0] is the type tag,
		// parts[1] the count, and the values start at parts[2].
		string[] parts = GetStoredArray(key, ArrayType.Int32, int.MaxValue);
		int[] intArray;
		if (parts == null)
			return Filled(defaultValue, defaultSize);
		intArray = new int[int.Parse(parts[1], CultureInfo.InvariantCulture)];
		for (int i = 0; i < intArray.Length; i++)
			intArray[i] = int.Parse(parts[2 + i], CultureInfo.InvariantCulture);
		return intArray;
	}

	public static void SetVector3Array (string key, Vector3[] vectorArray)
	{
		StringBuilder stored = ArrayHeader(ArrayType.Vector3, vectorArray.Length);
		for (int i = 0; i < vectorArray.Length; i++)
		{
			stored.Append(separator).Append(FloatToString(vectorArray[i].x));
			stored.Append(separator).Append(FloatToString(vectorArray[i].y));
			stored.Append(separator).Append(FloatToString(vectorArray[i].z));
		}
		PlayerPrefs.SetString(key, stored.ToString());
	}

	public static Vector3[] GetVector3Array (string key, Vector3 defaultValue, int defaultSize)
	{
		string[] parts = GetStoredArray(key, ArrayType.Vector3, int.MaxValue);
		Vector3[] vectorArray;
		if (parts == null)
			return Filled(defaultValue, defaultSize);
		vectorArray = new Vector3[int.Parse(parts[1], CultureInfo.InvariantCulture)];
		for (int i = 0; i < vectorArray.Length; i++)
			vectorArray[i] = new Vector3(StringToFloat(parts[2 + i * 3]), StringToFloat(parts[3 + i * 3]), StringToFloat(parts[4 + i * 3]));
		return vectorArray;
	}

	public static void SetQuaternionArray (string key, Quaternion[] rotationArray)
	{
		StringBuilder stored = ArrayHeader(ArrayType.Quaternion, rotationArray.Length);
		for (int i = 0; i < rotationArray.Length; i++)
		{
			stored.Append(separator).Append(FloatToString(rotationArray[i].x));
			stored.Append(separator).Append(FloatToString(rotationArray[i].y));
			stored.Append(separator).Append(FloatToString(rotationArray[i].z));
			stored.Append(separator).Append(FloatToString(rotationArray[i].w));
		}
		PlayerPrefs.SetString(key, stored.ToString());
	}

	public static Quaternion[] GetQuaternionArray (string key, Quaternion defaultValue, int defaultSize)
	{
		string[] parts = GetStoredArray(key, ArrayType.Quaternion, int.MaxValue);
		Quaternion[] rotationArray;
		if (parts == null)
			return Filled(defaultValue, defaultSize);
		rotationArray = new Quaternion[int.Parse(parts[1], CultureInfo.InvariantCulture)];
		for (int i = 0; i < rotationArray.Length; i++)
			rotationArray[i] = new Quaternion(StringToFloat(parts[2 + i * 4]), StringToFloat(parts[3 + i * 4]), StringToFloat(parts[4 + i * 4]), StringToFloat(parts[5 + i * 4]));
		return rotationArray;
	}

	// Stored as "3|count|length0|...|lengthN-1|" followed by the strings themselves, one after
	// another, so empty entries and any character survive. A null entry is kept as length -1.
	public static void SetStringArray (string key, string[] stringArray)
	{
		StringBuilder stored = ArrayHeader(ArrayType.String, stringArray.Length);
		// For {"ab", null, ""} this writes "3|3|2|-1|0|" and then the text "ab". The trailing
		// separator is written even for an empty array, which gives "3|0|".
		for (int i = 0; i < stringArray.Length; i++)
			stored.Append(separator).Append((stringArray[i] == null ? -1 : stringArray[i].Length).ToString(CultureInfo.InvariantCulture));
		stored.Append(separator);
		for (int i = 0; i < stringArray.Length; i++)
			stored.Append(stringArray[i]);
		PlayerPrefs.SetString(key, stored.ToString());
	}

	public static string[] GetStringArray (string key, string defaultValue, int defaultSize)
	{
		// A limit of 3 keeps the type, the count and the remainder apart, so separators inside the
		// text do not split it.
		string[] parts = GetStoredArray(key, ArrayType.String, 3);
		string[] stringArray;
		if (parts == null)
			return Filled(defaultValue, defaultSize);
		stringArray = new string[int.Parse(parts[1], CultureInfo.InvariantCulture)];
		// The lengths, then everything after them as one string.
		string[] lengths = parts[2].Split(new char[] {separator}, stringArray.Length + 1);
		// Splitting into count + 1 pieces leaves the text whole as the last piece. With
		// "2|-1|0|ab" the pieces are 2, -1, 0 and "ab".
		string text = lengths[stringArray.Length];
		int start = 0;
		for (int i = 0; i < stringArray.Length; i++)
		{
			int length = int.Parse(lengths[i], CultureInfo.InvariantCulture);
			// A length of -1 leaves that entry null and uses up no characters, so start stays
			// where it is for the next entry. A length of 0 gives an empty string.
			if (length < 0)
				continue;
			stringArray[i] = text.Substring(start, length);
			start += length;
		}
		return stringArray;
	}

	// A new array of size entries, each the default.
	static T[] Filled<T> (T defaultValue, int size)
	{
		T[] array = new T[size];
		for (int i = 0; i < size; i++)
			array[i] = defaultValue;
		return array;
	}

	static StringBuilder ArrayHeader (ArrayType type, int length)
	{
		StringBuilder stored = new StringBuilder();
		stored.Append(((int)type).ToString(CultureInfo.InvariantCulture));
		stored.Append(separator).Append(length.ToString(CultureInfo.InvariantCulture));
		return stored;
	}

	// The stored string split into at most maxParts fields, or null when the key holds no array of
	// this type, so the caller returns its default.
	static string[] GetStoredArray (string key, ArrayType type, int maxParts)
	{
		if (!PlayerPrefs.HasKey(key))
			return null;
		string[] parts = PlayerPrefs.GetString(key).Split(new char[] {separator}, maxParts);
		// The tag is compared as text. An array read with another type's getter, or a plain value
		// whose first field differs from the tag, therefore gives the default.
		if (parts[0] != ((int)type).ToString(CultureInfo.InvariantCulture))
			return null;
		return parts;
	}

	static string FloatToString (float value)
	{
		// "R" keeps enough digits to parse back to the same float. The invariant culture keeps a
		// dot as the decimal mark whatever the device's language.
		return value.ToString("R", CultureInfo.InvariantCulture);
	}

	static float StringToFloat (string value)
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}
}
