/*
 * Fades a sprite's alpha to zero over a given delay and then destroys its object. initBhv starts
 * the fade.
 */
using UnityEngine;

public class fadeAndDieScript : MonoBehaviour
{
	
	float dieTime;
	bool isDying;
	SpriteRenderer rend;

	float factor;
	// Use this for initialization
	public virtual void  Start ()
	{
		rend = (SpriteRenderer)gameObject.GetComponent (typeof(SpriteRenderer));
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (isDying) {
			if(dieTime<Time.time) {
				Destroy(gameObject);
			}
			float a = rend.color.a-(Time.deltaTime*factor);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,
			                       a);
		}
	}
	
	public virtual void  initBhv (float delay)
	{
		isDying = true;
		dieTime = delay + Time.time;
		// A delay of 2 gives factor 0.5, so alpha falls by half per second.
		factor = 1/delay;
	}
}
