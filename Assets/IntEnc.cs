using UnityEngine;

/// <summary>
/// A whole number kept under a PlayerPrefs key, stored as it is.
/// </summary>
public struct IntEnc
{
	private int value;

	public static IntEnc DeSerializeFromStr(string key, int defaultValue)
	{
		return int.Parse(PlayerPrefs.GetString(key, defaultValue.ToString()));
	}

	public void SerializeStr(string key)
	{
		PlayerPrefs.SetString(key, value.ToString());
	}

	public static IntEnc operator +(IntEnc a, IntEnc b)
	{
		return a.value + b.value;
	}

	public static implicit operator IntEnc(int value)
	{
		IntEnc result;
		result.value = value;
		return result;
	}

	public static implicit operator int(IntEnc number)
	{
		return number.value;
	}
}
