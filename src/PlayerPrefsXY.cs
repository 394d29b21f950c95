using UnityEngine;

/// <summary>
/// A bool is stored as a PlayerPrefs int under the same key: 1 true, 0 false.
/// </summary>
public class PlayerPrefsXY
{
	public static bool GetBool (string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}
}
