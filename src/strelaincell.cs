/*
 * Waits 1/k seconds, then makes the arrow ready to aim again, moves the parent target to a new
 * random spot and removes itself.
 */
using UnityEngine;
using System.Collections;

public class strelaincell : MonoBehaviour {
	public float k;
		static Vector3 normPos;
	// Use this for initialization
	void Start () {
		StartCoroutine(wait());
	}
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator wait() {
		yield return new WaitForSeconds(1f/k);
		GameObject strela = GameObject.FindGameObjectWithTag("strela");
		strela.GetComponent<fly>().enabled=true;
		strela.GetComponent<DistanceJoint2D>().enabled=true;
		transform.parent.GetComponent<movecell>().rand();
		Destroy(gameObject);
	}
}
