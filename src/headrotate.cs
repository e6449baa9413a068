using UnityEngine;

public class headrotate : MonoBehaviour {
	
	public float k;
	// Use this for initialization
	void Start () {
		transform.GetChild(Random.Range(0, transform.childCount)).GetComponent<SpriteRenderer>().enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
	float angle=GameObject.FindGameObjectWithTag("luk").transform.rotation.eulerAngles.z;
	// Maps 0..360 to -180..180 so the head follows the bow without jumps, scaled down by k.
	if (angle>180) angle-=360;
		transform.rotation=Quaternion.Euler(0,0,angle/k);
	}
}
