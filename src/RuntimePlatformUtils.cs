/*
 * Works out which platform groups the running app belongs to and caches them. It also tests given
 * group lists against that cache and parses group names into values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utils;

public class RuntimePlatformUtils
{
	static RuntimePlatformGroup [] _currentPlatformGroups;
	
	public static RuntimePlatformGroup [] currentPlatformGroups
	{
		get
		{
			// Computed once on first access and reused after that.
			if (_currentPlatformGroups == null) {
				_currentPlatformGroups = GetCurrentPlatformGroups ();
			}
			
			return _currentPlatformGroups;
		}
	}

	static RuntimePlatformGroup[] GetCurrentPlatformGroups ()
	{
		var res = new List<RuntimePlatformGroup> ();
		// ALL is always present, plus exactly one specific group, such as [ALL, ANDROID] on
		// Android.
		res.Add (RuntimePlatformGroup.ALL);
		
		if (Application.platform == RuntimePlatform.Android) {
			res.Add(RuntimePlatformGroup.ANDROID);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			res.Add(RuntimePlatformGroup.IOS);
		} else if (Application.platform == RuntimePlatform.WP8Player) {
			res.Add(RuntimePlatformGroup.WP8);
		} else {
			res.Add(RuntimePlatformGroup.OTHERS);
		}

		return res.ToArray ();
	}
	
	public static bool MatchCurrentPlatformGroups (RuntimePlatformGroup [] platformGroups)
	{
		// A null or empty list matches every platform. Otherwise any shared group matches, so
		// [ALL] always matches and [IOS] fails on Android.
		if (platformGroups == null || platformGroups.Length == 0) {
			return true;
		}
		
		foreach (RuntimePlatformGroup platformGroup in currentPlatformGroups) {
			if (ArrayUtils.Contains (platformGroups, platformGroup)) {
				return true;
			}
		}
		
		return false;
	}

	public static RuntimePlatformGroup ParseRuntimePlatformGroup (string s)
	{
		// Case-insensitive; an unknown name throws ArgumentException.
		return (RuntimePlatformGroup)Enum.Parse (typeof(RuntimePlatformGroup), s, true);
	}
}
