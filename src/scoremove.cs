/*
 * Animates floating text. Start shifts the text by y and by x mirrored through LR; each frame it
 * then rises by speed and fades by speedcolor, per frame rather than per second. Looping text
 * bounces its alpha between 0 and 1; other text is destroyed once it becomes fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoremove : MonoBehaviour {
	public float speed;
	public float speedcolor;
	public float x;
	public float y;
	public bool loop=false;
	// Use this for initialization
	void Start () {
		transform.position=new Vector2(transform.position.x-x*GameObject.FindGameObjectWithTag("GameController").GetComponent<gameController>().LR, transform.position.y+y);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position=new Vector2(transform.position.x, transform.position.y+speed);
		Color col=GetComponent<Text>().color;
			GetComponent<Text>().color=new Vector4(col.r, col.g, col.b, col.a-speedcolor);
		if (loop)
		{
			if (GetComponent<Text>().color.a<=0 || GetComponent<Text>().color.a>=1)speedcolor*=-1;
		}
		else
		{
			if(GetComponent<Text>().color.a<=0)
				Destroy(gameObject);
		}
	}
}
