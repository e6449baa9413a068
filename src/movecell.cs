/*
 * Moves a target around a bounded box. Hitting an edge picks an inward heading spread by addangle,
 * a coroutine adds random drift every 1/wt seconds, and velocity is applied only when statik is
 * false.
 */
using UnityEngine;
using System.Collections;

public class movecell : MonoBehaviour {
	public float distance;
	public float maxx;
	public float minx;
	public float speed;
	public float addangle;
	public float Angle;
	public float wt;
	public bool statik;
	// Use this for initialization
	void Start () {
	rand();
		StartCoroutine(wait());
	}
	
	// Update is called once per frame
	void Update () {
	// Above the top bound the heading turns to about 180 (down); the other bounds likewise point
	// back inside.
	if (transform.position.y>distance)
		Angle=Random.Range(180f-addangle, 180f+addangle);
			if (transform.position.y<-distance)
				Angle=Random.Range(0f-addangle, 0f+addangle);
		if (transform.position.x>maxx)
			Angle=Random.Range(-90f-addangle, -90f+addangle);
		if (transform.position.x<minx)
			Angle=Random.Range(90f-addangle, 90f+addangle);
		if (!statik)
		GetComponent<Rigidbody2D>().velocity=new Vector2(speed*Mathf.Sin(Angle/Mathf.Rad2Deg), speed*Mathf.Cos(Angle/Mathf.Rad2Deg));
	}
	
	IEnumerator wait() {
		while(true) {
			Angle+=Random.Range(0, addangle);
			yield return new WaitForSeconds(1f/wt);
		}
	}
	public void rand() {
		Angle+=Random.Range(0, addangle*4);
				transform.position=new Vector2(Random.Range(minx, maxx), Random.Range(-distance, distance));
	}
	void OnTriggerEnter2D(Collider2D other)
	{if(other.tag=="cell")
		{

			// Sets a heading away from the other target and pushes it the opposite way. With the
			// other target straight above, this gives 0 + 180 = 180, so this one moves down and
			// the other moves up.
			Angle=Mathf.Atan2(other.transform.position.x-transform.position.x, other.transform.position.y-transform.position.y);
			Angle*=Mathf.Rad2Deg;
			Angle+=180f;
		GetComponent<Rigidbody2D>().velocity=new Vector2(speed*Mathf.Sin(Angle/Mathf.Rad2Deg), speed*Mathf.Cos(Angle/Mathf.Rad2Deg));
		other.GetComponent<Rigidbody2D>().velocity=new Vector2(speed*Mathf.Sin((Angle+180)/Mathf.Rad2Deg), speed*Mathf.Cos((Angle+180)/Mathf.Rad2Deg));
		}
	}
}
