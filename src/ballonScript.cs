/*
 * Holds a balloon bundle's colour sprites and fades each one out when it is hit. setColors fills
 * the bundle, and removeColor later fades out one of those sprites.
 */
using UnityEngine;
using System;

public class ballonScript : MonoBehaviour
{
	// Use this for initialization
	public virtual void  Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		
	}
	
	public virtual void  setColors (UnityScript.Lang.Array colors)
	{
		for (int i = 0; i < colors.length; i++) {
			// Colour i is cloned under colorsParents[i] and stored in colorsSprites[i], so both
			// arrays need at least as many slots as colors has entries.
			colorsSprites [i] = (GameObject)UnityEngine.Object.Instantiate ((UnityEngine.Object)colors [i], colorsParents [i].transform);
		}
	}
	
	public GameObject[] colorsParents;
	
	public GameObject[] colorsSprites;
	
	public virtual void  addFadeAndDie (GameObject dyingObject, float delay)
	{
		dyingObject.AddComponent <fadeAndDieScript> ();
		((fadeAndDieScript)dyingObject.GetComponent (typeof(fadeAndDieScript))).initBhv (delay);
	}

	/// <summary>
	/// Index i matches the order setColors used, so the sprite for colour i is the one that fades.
	/// </summary>
	public virtual void removeColor(int i, float fadeDelay) {
		addFadeAndDie (colorsSprites [i], fadeDelay);
	}
}
