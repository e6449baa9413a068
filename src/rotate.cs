/*
 * Aligns the flying arrow with its velocity, drops trail objects every 1/k seconds and hides the
 * arrow on its first collision.
 */
using UnityEngine;
using System.Collections;

public class rotate : MonoBehaviour {
	float Angle;
	public float k;
	public GameObject obj;
	Rigidbody2D rigd;
	fly fly;
	Renderer rend;
	// Use this for initialization
	void Start () {
		StartCoroutine(trail());
		rigd=GetComponent<Rigidbody2D>();
	    fly=GetComponent<fly>();
	rend=GetComponent<Renderer>();
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		rend.enabled=false;
	}
	// Update is called once per frame
	void Update () {

		Angle=Mathf.Atan2(rigd.velocity.x, rigd.velocity.y);
		Angle*=Mathf.Rad2Deg;
		transform.rotation=Quaternion.Euler(0,0,180-Angle-fly.addAngle);
	}
	
	IEnumerator trail() {
		while(true) {
			// The coroutine keeps running while this component is disabled, so this check stops
			// trails between shots.
			if (enabled)
			{
				Quaternion spawnRotation = Quaternion.identity;
				Vector2 spawnPosition = new Vector2(transform.position.x, transform.position.y);
				Instantiate(obj, spawnPosition, spawnRotation);
			}
			yield return new WaitForSeconds(1f/k);
		}
	}
}
