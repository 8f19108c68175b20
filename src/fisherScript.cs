/*
 * Drives one boat that carries a balloon bundle rightwards. initFisher must run before Update or
 * listenColor, since it sets the colours, speed and balloon behaviour. listenColor pops colours
 * strictly in order. Popping every colour, or passing x 8.5, calls die. die reports to the game
 * master and fades out both the boat and the balloon while the boat swings around a pivot.
 */
using UnityEngine;
using System;

public class fisherScript : MonoBehaviour
{
	public GameObject[] ballonsSprites;
	public GameObject[] colorsSprite;
	
	public int ballonLength;
	public int actualHit;
	
	public UnityScript.Lang.Array colors;
	
	public GameObject gameMaster;
	
	public float speed;
	
	public bool isDying;
	
	public float dyingDelay;
	
	public GameObject ballonParent;
	
	public GameObject[] remainColors;
	
	public float colorDelay;

	public Vector3 rotationPoint;
	private Vector3 worldPoint;

	public float rotationDelay;

	private ballonScript ballonBhv;

	private GameObject ballon;
	// Use this for initialization
	public virtual void  Start ()
	{
		isDying = false;
		actualHit = 0;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (!isDying) {
			transform.Translate (transform.right * speed * Time.deltaTime);
			if (transform.position.x > 8.5f) {
				die(false);
			}
		} else {
			// rotationDelay is applied as degrees every frame, not scaled by deltaTime.
			transform.RotateAround(worldPoint, Vector3.forward, rotationDelay);
		}
	}
	
	public virtual bool  listenColor (int color)
	{
		// Only colors[actualHit] is accepted. With colours 2,0,5, pressing 0 first fails and only
		// 2 pops.
		if ((int)colors [actualHit] == color) {
			ballonBhv.removeColor(actualHit, colorDelay);
			actualHit++;
			// After the last colour, the boat dies with a score.
			if(actualHit==ballonLength) {
				die(true);
			}
			return true;
		} else {
			return false;
		}
	}
	
	public virtual void  initFisher (UnityScript.Lang.Array c, int length, float velocity, GameObject gm)
	{
		colors = new UnityScript.Lang.Array();
		colors.length = length;
		var conversion = new UnityScript.Lang.Array();
		for(int i=0; i<length; i++) {
			colors[i] = c[i];
			// The colour index picks the matching sprite prefab that the balloon will clone.
			conversion.push(colorsSprite  [(int)colors[i]]);			
		}
		gameMaster = gm;
		ballonLength = length;
		speed = velocity;
		// ballonsSprites is indexed by length, so it needs an entry for every length the game
		// master can produce.
		var bundleSprite = ballonsSprites [length];
		ballon = (GameObject)Instantiate (bundleSprite, ballonParent.transform);
		ballon.transform.localPosition = new Vector3 (0, 0, 0);
		ballonBhv = (ballonScript)ballon.GetComponent (typeof(ballonScript));
		ballonBhv.setColors (conversion);
	}

	public virtual void  die (bool score)
	{
		isDying  = true;
		var masterBhv = ((gameMasterScript)gameMaster.GetComponent (typeof(gameMasterScript)));
		if (score) {
			masterBhv.addScore();
		}
		masterBhv.removeFisher ();
		addFadeAndDie (gameObject, dyingDelay);
		addFadeAndDie (ballon, dyingDelay);
		// The local rotationPoint is turned into a world point once, so the pivot stays fixed
		// while the boat rotates.
		worldPoint = transform.TransformPoint (rotationPoint);
	}
	public virtual void  addFadeAndDie (GameObject dyingObject, float delay)
	{
		dyingObject.AddComponent <fadeAndDieScript> ();
		((fadeAndDieScript)dyingObject.GetComponent (typeof(fadeAndDieScript))).initBhv (delay);
	}
}
