/*
 * Stores the sound and music flags in PlayerPrefs, where 0 means on; since GetInt returns 0 for a
 * missing key, both start on.
 */
using UnityEngine;

public static class Constants {
	
	public static bool isSoundOn()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		{
			return true;
		}
		return false;
	}
	public static bool isMusicOn()
	{
		if(PlayerPrefs.GetInt("music") == 0)
		{
			return true;
		}
		return false;
	}
	public static void setMusic(int val)
	{
		PlayerPrefs.SetInt("music", val );
		
	}
	public static void setSound(int val)
	{
		PlayerPrefs.SetInt("sound", val);
	}
}
