/*
 * Opens a fixed more-apps page through a native _moreAppsOpenLink call.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class MoreApps : MonoBehaviour {

	// **************************************
	// インポート
	// **************************************
	[DllImport ("__Internal")]
	static extern void _moreAppsOpenLink(string url);

	// SDK定数
	const string LISTENER_GAMEOBJECT_NAME = "MoreAppsListener";
	const string MORE_APPS_URL = "http://appinfo.moreapps.example/en";

	public static void OpenWindow(){
		// On any platform other than the iPhone player, OpenWindow does nothing and returns.
		if( Application.platform == RuntimePlatform.IPhonePlayer){
			_moreAppsOpenLink(MORE_APPS_URL);
		}
	}


}
