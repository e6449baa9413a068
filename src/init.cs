/*
 * Runs once at startup. It resets the game-over ad counter that BannerCheck uses, makes Google
 * Play Games the Social backend and starts sign-in, ignoring the result.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using System.Runtime;
using GoogleMobileAds.Common;
public class init : MonoBehaviour {
		static Action<bool> fk;
	// Use this for initialization
	void Start () {
	PlayerPrefs.SetInt ("banner", 0);
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
		});
	}
	
	// Update is called once per frame
	void Update () {
	}
}
