/*
 * Holds the round's shared state (score, arrows left in streli, level and the view-side sign LR)
 * and applies the rules that depend on it. fly spends arrows and calls BannerCheck at game over,
 * and addScore turns points into arrows and difficulty steps. Milestone scores make targets move,
 * spread, multiply, shrink and speed up, while the background and level label advance. It also
 * mirrors the view, handles menu buttons and shows an interstitial on every third game over.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Yamatan;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;
public class gameController : MonoBehaviour {

		public int score;
		public GameObject cellobj;
		public int addbonusscore;
		int bonusscore;
		public Sprite[] bg;
		int level;
		public int streli=2;
		/// <summary>
		/// LR is 1 or -1, is flipped by reverse, and is used by scoremove to mirror its horizontal
		/// offset.
		/// </summary>
		public float LR=1;
	// Use this for initialization
	void Start () {
		level=0;
		Instantiate(cellobj);
		GameObject.FindGameObjectWithTag("cell").GetComponent<movecell>().statik=true;
		// bonusscore starts at 0, so the first threshold equals addbonusscore.
		bonusscore += addbonusscore;if (PlayerPrefs.GetInt("sound",1)==1)
			AudioListener.volume=1;
		else
			AudioListener.volume=0;
	}
	
	// Update is called once per frame
	void Update () {
		GameObject.FindGameObjectWithTag("textstreli").GetComponent<Text>().text=streli+"";
		GameObject.FindGameObjectWithTag("text").GetComponent<Text>().text=score+"";
	}
	public void addScore(int points) {
		score+=points;
		GameObject.FindGameObjectWithTag("achivment").GetComponent<GoogleAchievements>().UpdateAchievements("Score",score);
		// Each call crosses at most one threshold, because bonusscore advances by a single step
		// per crossing. The milestone checks below test the threshold just reached, so they only
		// fire when addbonusscore divides those values, for example 1000 or 2000.
		if (score>=bonusscore)
		{
			if (points==50)addstreli(12);
			else
				addstreli(10);
			if (bonusscore==2000)
			{
				// At 2000 the first target, which Start made static, starts moving.
				GameObject.FindGameObjectWithTag("cell").GetComponent<movecell>().addangle=0f;
				GameObject.FindGameObjectWithTag("cell").GetComponent<movecell>().statik=false;
				GameObject.FindGameObjectWithTag("cell").GetComponent<movecell>().Angle=0f;
			}
			if (bonusscore==4000)
			{
				GameObject.FindGameObjectWithTag("cell").GetComponent<movecell>().addangle=45f;
			}
			if (bonusscore==6000 || bonusscore==8000)
			{
				Instantiate(cellobj);}
			if (bonusscore==10000)
			{
				GameObject[] gos = GameObject.FindGameObjectsWithTag("cell");
				for(int i=0; i < gos.GetLength(0); i++)
				{
					gos[i].transform.localScale=new Vector3(0.7f,0.7f,1);
				}
			}
			if (bonusscore==12000)
			{
				GameObject[] gos = GameObject.FindGameObjectsWithTag("cell");
				for(int i=0; i < gos.GetLength(0); i++)
				{
					gos[i].GetComponent<movecell>().speed*=1.3f;
					gos[i].GetComponent<movecell>().wt*=1.3f;
				}
			}
			if (bonusscore==14000)
			{
				GameObject[] gos = GameObject.FindGameObjectsWithTag("cell");
				for(int i=0; i < gos.GetLength(0); i++)
				{
					gos[i].GetComponent<movecell>().speed*=1.2f;
					gos[i].GetComponent<movecell>().wt*=1.2f;
				}
			}
			if (bonusscore==16000)
			{
				GameObject[] gos = GameObject.FindGameObjectsWithTag("cell");
				int i=0;
				// Finds the first target with exactly one child and clones it along with its
				// children.
				while(gos[i].transform.childCount!=1)
				{i++;}
				Instantiate(gos[i]);
			}
			bonusscore+=addbonusscore;
			level++;
			// The background cycles through bg: at level 5 with three sprites it uses index 2.
			GameObject.FindGameObjectWithTag("bg").GetComponent<SpriteRenderer>().sprite=bg[level%bg.GetLength(0)];
			GameObject.FindGameObjectWithTag("textlevel").GetComponent<Text>().text=(level+1)+"";
		}
		else
		if (points==50)
			addstreli(2);
	}
	void addstreli(int n)
	{
		streli+=n;
		GameObject popup = GameObject.FindGameObjectWithTag("textscore");
		// Clones the existing textscore label as a popup at the arrow counter, then flips its
		// drift direction and sets its offsets.
		popup = (GameObject) Instantiate(popup, GameObject.FindGameObjectWithTag("textstreli").transform.position, Quaternion.identity);
		popup.GetComponent<Text>().text="+"+n;
		popup.GetComponent<scoremove>().speed*=-1;
		popup.GetComponent<scoremove>().y=-0.5f;
		popup.GetComponent<scoremove>().x=0f;
		popup.GetComponent<scoremove>().enabled=true;
	}
	public void reverse() {
		Transform cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		// Mirrors the view by negating the camera's z and turning it 180 degrees about y, then
		// swaps the colours of the two direction labels.
		cam.position= new Vector3(0,0,cam.position.z*-1 );
		cam.rotation=Quaternion.Euler(0,cam.rotation.eulerAngles.y+180,0);
		Color colLR=GameObject.FindGameObjectWithTag("textLR").GetComponent<Text>().color;
		GameObject.FindGameObjectWithTag("textLR").GetComponent<Text>().color=GameObject.FindGameObjectWithTag("textRL").GetComponent<Text>().color;
		GameObject.FindGameObjectWithTag("textRL").GetComponent<Text>().color=colLR;
		LR*=-1;
	}
	public void load(string scene) {
		Application.LoadLevel(scene);
	}
	public void BannerCheck() {
		GameObject.FindGameObjectWithTag("achivment").GetComponent<GoogleLeaderboards>().UpdateLeaderboard("Score",score);
		int best = PlayerPrefs.GetInt("bestscore",0);
		if (score>best) PlayerPrefs.SetInt("bestscore",score);
			// Counts game overs; on every third one the counter resets and an interstitial is
			// shown.
			PlayerPrefs.SetInt ("banner", PlayerPrefs.GetInt("banner", 0)+1);
			if (PlayerPrefs.GetInt ("banner", 0) ==3)
			
			{
				PlayerPrefs.SetInt ("banner", 0);
				// banner2 alternates between the two ad providers, starting with the AdMob one
				// when it is unset.
				if (PlayerPrefs.GetInt("banner2",1)==1)
				{
					AdmobVNTIS_Interstitial._showInterstitial();
					PlayerPrefs.SetInt ("banner2", 0);
				}
				else
				{
					CBExternal.showInterstitial(CBLocation.Default);
					PlayerPrefs.SetInt ("banner2", 1);
				}
			}
	}
	public void Achievement() {
		Social.ShowAchievementsUI();
	}
	public void Leaderboard() {
		Social.ShowLeaderboardUI();
	}
}
