using UnityEngine;
using System.Collections;

public class miss : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D other)
	{
		// The arrow met the border: it stops and is re-armed as strelaincell re-arms it.
		GetComponent<rotate>().enabled=false;
		GetComponent<Rigidbody2D>().velocity=Vector2.zero;
		GetComponent<fly>().enabled=true;
		GetComponent<DistanceJoint2D>().enabled=true;
	}
}
