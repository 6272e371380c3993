/*
 * Wraps PlayerPrefs to store bools as 1 or 0, and long second counts as decimal strings.
 */
using UnityEngine;
public class PlayerPrefsPlus  
{
	public PlayerPrefsPlus()
	{
	}
	
	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1:0);
		
	}
	
	public static bool GetBool(string name)
	{
		// Only a stored 1 counts as true; a missing key reads as 0 and so returns false.
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
	
	public static bool GetBool(string name, bool defaultValue)
	{
		if(PlayerPrefs.HasKey(name))
		{
			return GetBool(name);
		}
		
		return defaultValue;
	}

	public static long GetTimeSeconds( string key, long defaultValue )
	{
		return long.Parse( PlayerPrefs.GetString (key, defaultValue.ToString ()) );
	}

	public static void SetTimeSeconds( string key, long value )
	{
		PlayerPrefs.SetString (key, "" + value);
	}
}
