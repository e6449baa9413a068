/*
 * Aims the bow around a pivot offset by (xx, yy) from the body. It rotates and places the bow, and
 * lays out the bowstring's end points. fly reads k, press and enabled between these two
 * components.
 */
using UnityEngine;

public class lookatmause : MonoBehaviour {

	public float xx;
	public float yy;
	float x;
	float y;
	public float k;
	public float min_angle;
	public float max_angle;
	public float addAngle;
	public float Angle;
	// Use this for initialization
	void Start () {
		look(new Vector2(GameObject.FindGameObjectWithTag("body").transform.position.x+xx-1, GameObject.FindGameObjectWithTag("body").transform.position.y+yy-1));
	}
	public void look(Vector2 normPos) {
				if (normPos.y<0 && normPos.x < -5)
				{
						x=GameObject.FindGameObjectWithTag("body").transform.position.x+xx;
						y=GameObject.FindGameObjectWithTag("body").transform.position.y+yy;
						// Atan2(dx, dy) measures clockwise from +y. For example, a cursor at (-1,
						// -1) from the pivot gives -135 before clamping.
						Angle=Mathf.Atan2(normPos.x-x, normPos.y-y);
						Angle*=Mathf.Rad2Deg;

						if (Angle>max_angle)Angle=max_angle;
						if (Angle<min_angle)Angle=min_angle;
			
						transform.rotation=Quaternion.Euler(0,0,-Angle-addAngle);
						transform.position= new Vector3(x+k*Mathf.Sin(Angle/Mathf.Rad2Deg), y+k*Mathf.Cos(Angle/Mathf.Rad2Deg), 0 );
						float kk =0.9666667f;
						// The string's two ends sit 75 degrees either side of the aim, at a fixed
						// radius from the bow.
						GetComponent<LineRenderer>().SetPosition(0, new Vector2(transform.position.x+kk*Mathf.Sin((Angle+75)/Mathf.Rad2Deg), transform.position.y+kk*Mathf.Cos((Angle+75)/Mathf.Rad2Deg)));
						GetComponent<LineRenderer>().SetPosition(2, new Vector2(transform.position.x+kk*Mathf.Sin((Angle-75)/Mathf.Rad2Deg), transform.position.y+kk*Mathf.Cos((Angle-75)/Mathf.Rad2Deg)));

						kk =0.26666668f+GameObject.FindGameObjectWithTag("luk").GetComponent<lookatmause>().k;

						GetComponent<LineRenderer>().sortingOrder=5;
				}
	}
	// Update is called once per frame
	void Update () {
			if (Input.GetButton("Fire1") && GameObject.FindGameObjectWithTag("strela").GetComponent<fly>().press) {
				look(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}
		// While fly is off (arrow in flight or game over), the string's middle point snaps back to
		// rest along the last angle.
		if (!GameObject.FindGameObjectWithTag("strela").GetComponent<fly>().enabled)
		{	
			float kk =0.26666668f+k;
			GameObject.FindGameObjectWithTag("luk").GetComponent<LineRenderer>().SetPosition(1, new Vector3(x+kk*Mathf.Sin(Angle/Mathf.Rad2Deg), y+kk*Mathf.Cos(Angle/Mathf.Rad2Deg), 0 ));
		}
	}
}
