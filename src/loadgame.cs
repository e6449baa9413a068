/*
 * Drives the menu scene. It shows the sound toggle icon from the saved setting, quits on Escape,
 * and provides the button handlers for starting the game, the Social screens, more apps and sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;

public class loadgame : MonoBehaviour {
	public Sprite[] onoffsound;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("sound",1)==1)
			GameObject.FindGameObjectWithTag("buttonSound").GetComponent<Image>().sprite=onoffsound[0];
		else
			GameObject.FindGameObjectWithTag("buttonSound").GetComponent<Image>().sprite=onoffsound[1];
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))  
		{
 	   		Application.Quit();
		}
	}
	public void load() {
		Application.LoadLevel("Main");
	}
	public void Achievement() {
		Social.ShowAchievementsUI();
	}
	public void Leaderboard() {
		Social.ShowLeaderboardUI();
	}
	public void chartboost() {
		Chartboost.showMoreApps(CBLocation.Default);
	}
	public void sound() {
		// The setting is 1 for on and -1 for off. Multiplying by -1 toggles it, and because an
		// unset value counts as 1, the first tap turns sound off.
		PlayerPrefs.SetInt("sound",PlayerPrefs.GetInt("sound",1)*-1);
		if (PlayerPrefs.GetInt("sound",1)==1)
			GameObject.FindGameObjectWithTag("buttonSound").GetComponent<Image>().sprite=onoffsound[0];
		else
			GameObject.FindGameObjectWithTag("buttonSound").GetComponent<Image>().sprite=onoffsound[1];
	}
}
