/*
 * Static relay for share results. The two On methods raise the matching events only when a handler
 * is attached. IsSupported follows FacebookAccess.IsFacebookComposerSupported, which returns
 * false.
 */
using System;
using UnityEngine;

public class ShareSheet {

	public const string ACTIVITY_TYPE_POST_TO_FACBEOOK = "com.apple.UIKit.activity.PostToFacebook";

	public static event Action<string> sharingFinishedWithActivityTypeEvent;
	public static event Action sharingCancelledEvent;

	public static void OnSharingFinishedWithActivityTypeEvent(string type) {
		if (sharingFinishedWithActivityTypeEvent != null) {
			sharingFinishedWithActivityTypeEvent(type);
		}
	}

	public static void OnSharingCancelledEvent() {
		if (sharingCancelledEvent != null) {
			sharingCancelledEvent();
		}
	}

	public static void shareItems( string[] items ) { }
	public static void shareItems( string[] items, string[] excludedActivityTypes ) { }

	public static bool IsSupported() {
		return FacebookAccess.IsFacebookComposerSupported();
	}

}
