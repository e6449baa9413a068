/*
 * Runs the arrow's aim, launch and game-over logic once per frame. The arrow follows the bow's
 * rotation and is pulled back while the player drags inside the lower-left region. Releasing there
 * launches it as a physics body and switches this component off until strelaincell switches it
 * back on. It also watches the arrow count streli on gameController and runs the game-over
 * sequence when that count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class fly : MonoBehaviour {

	private lookatmause lm;
	public float speedshot;
	public float Angle;
	public bool press;
	float x;
	float y;
	public float k;
	public float addAngle;

	public float distance;
	public float min_distance;
	public float max_distance;
	bool cancel=false;

	void Start () {
	
	}

	void Update () {
		// With no arrows left the game ends: this block saves the best score, freezes the bow and
		// arrow, shows the game-over panel and clears all trails and targets. The rest of Update
		// still runs in the same frame.
		if (GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().streli==0)
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().BannerCheck();
			int best = PlayerPrefs.GetInt("bestscore",0);
			int score = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().score;
			if (score>best) PlayerPrefs.SetInt("bestscore",score);
			GameObject.FindGameObjectWithTag("luk").GetComponent<lookatmause>().enabled=false;
			GameObject.FindGameObjectWithTag("strela").GetComponent<fly>().enabled=false;
			GameObject.FindGameObjectWithTag("GameOver").transform.position=Vector2.zero;
			GameObject.FindGameObjectWithTag("scoreval").GetComponent<Text>().text=score+"";
			GameObject.FindGameObjectWithTag("bestscoreval").GetComponent<Text>().text=PlayerPrefs.GetInt("bestscore",0)+"";
			GameObject[] gos = GameObject.FindGameObjectsWithTag("sled");
			for(int i=0; i < gos.GetLength(0); i++)
			{
				Destroy(gos[i]);
			}
			
			gos = GameObject.FindGameObjectsWithTag("cell");
			for(int i=0; i < gos.GetLength(0); i++)
			{
				Destroy(gos[i]);
			}
		}
		Vector2 normPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		GetComponent<Renderer>().enabled=true;

		// The heading is in degrees clockwise from +y, so each (sin, cos) pair below points along
		// it: 0 is up and 90 is right.
		Angle=GameObject.FindGameObjectWithTag("luk").transform.rotation.eulerAngles.z-45;
		Angle*=-1;
		Angle-=addAngle;
		transform.rotation=Quaternion.Euler(0,0,-Angle-addAngle);
		// Only input inside the world region y < 0, x < -5 counts, so a press that starts
		// elsewhere never sets press.
		if (Input.GetButtonDown("Fire1") && normPos.y < 0 && normPos.x < -5)
			press=true;
		if (press && Input.GetButtonUp("Fire1") && normPos.y < 0 && normPos.x < -5)
				{
						press=false;
					GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().streli-=1;
					
						GameObject[] gos = GameObject.FindGameObjectsWithTag("sled");
						for(int i=0; i < gos.GetLength(0); i++)
						{
							Destroy(gos[i]);
						}
					// k still holds the last clamped pull length from the drag block, so a longer
					// pull gives a faster shot. For example, speedshot 10 with k 2 gives a speed
					// of 26.
					float speed=speedshot*(k+0.6f);
					// Adding 180 reverses the pull direction, so the arrow flies away from where
					// it was drawn.
					Angle+=180;
					GetComponent<Rigidbody2D>().isKinematic=false;
					GetComponent<Rigidbody2D>().velocity = new Vector2(speed*Mathf.Sin(Angle/Mathf.Rad2Deg), speed*Mathf.Cos(Angle/Mathf.Rad2Deg) );
					GetComponent<rotate>().enabled=true;
					// Disabling the joint lets the body fly free; strelaincell later turns both
					// the joint and this component back on.
					GetComponent<DistanceJoint2D>().enabled=false;
					GetComponent<AudioSource>().Play();
						enabled=false;
				
			}
				else
				{
					Transform luk = GameObject.FindGameObjectWithTag("luk").transform;
					// This local k hides the field, so resting the arrow here leaves the stored
					// pull length untouched.
					float k=-0.5f;
					transform.position= new Vector2(luk.position.x+k*Mathf.Sin(Angle/Mathf.Rad2Deg), luk.position.y+k*Mathf.Cos(Angle/Mathf.Rad2Deg));
					k+=0.8666666f;
					luk.GetComponent<LineRenderer>().SetPosition(1, new Vector2(luk.position.x+k*Mathf.Sin(Angle/Mathf.Rad2Deg), luk.position.y+k*Mathf.Cos(Angle/Mathf.Rad2Deg)));
					// cancel stays true only if the drag block below skips this frame. press is then
					// cleared, so leaving the region cancels the shot.
					cancel=true;
				}
		if (press)
		if (Input.GetButton("Fire1") && normPos.y < 0 && normPos.x < -5)
		{
				cancel=false;
				x = GameObject.FindGameObjectWithTag("luk").transform.position.x;
				y = GameObject.FindGameObjectWithTag("luk").transform.position.y;
				// The pull length is the cursor's distance from the bow plus distance, clamped to
				// the min/max range. With min 1, max 3 and distance 0, a cursor 5 units away gives
				// 3.
				k = Mathf.Sqrt(Mathf.Pow(normPos.x-x,2)+Mathf.Pow(normPos.y-y,2))+distance;
				if (k<min_distance)k=min_distance;
				if (k>max_distance)k=max_distance;
				k+=GameObject.FindGameObjectWithTag("luk").GetComponent<lookatmause>().k;
			transform.position= new Vector3(x+k*Mathf.Sin(Angle/Mathf.Rad2Deg), y+k*Mathf.Cos(Angle/Mathf.Rad2Deg), 0 );
				float kk=k;
				kk+=0.8666666f;
			GameObject.FindGameObjectWithTag("luk").GetComponent<LineRenderer>().SetPosition(1, new Vector3(x+kk*Mathf.Sin(Angle/Mathf.Rad2Deg), y+kk*Mathf.Cos(Angle/Mathf.Rad2Deg), 0 ));
		}
			if (cancel)press=false;
	}
}
