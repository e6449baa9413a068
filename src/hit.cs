using UnityEngine;
using System.Collections;

public class hit : MonoBehaviour {
	public int points;
	public GameObject obj;

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only the arrow in flight scores, and only once per shot.
		if (other.tag=="strela" && other.GetComponent<rotate>().enabled)
		{
			other.GetComponent<rotate>().enabled=false;
			other.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
			other.GetComponent<Renderer>().enabled=false;
			// The stuck arrow sits in the target that carries movecell; strelaincell re-arms the arrow.
			GameObject s = (GameObject) Instantiate(obj, other.transform.position, other.transform.rotation);
			s.transform.parent=transform.root;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().addScore(points);
		}
	}
}
