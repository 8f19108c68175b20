/*
 * Runs a timed round. Boats spawn at random intervals, and difficulty ramps up: more colours per
 * balloon, faster spawns, faster boats. The bar's colours are broadcast to every boat. When
 * GameTime runs out, the score is saved, the bar and remaining boats are destroyed, and Jump
 * returns to the menu. Boats are kept in fishers; addFisher adds them, and removeFisher is called
 * back from a boat's die.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class gameMasterScript : MonoBehaviour
{
	
	public GameObject bar;
	private UnityScript.Lang.Array fishers;
	
	public GameObject fisherPrefab;
	
	private int score;
	
	public float upperLimit;
	
	public float lowerLimit;
	
	public float initialX;
	
	public float spawnSpeed;
	
	public float spawnIncrease;
	
	public float spawnTimeIncrease;
	
	public float spawnRange;
	
	public float fisherSpeed;
	
	public float fisherIncrease;
	
	public float fisherTimeIncrease;
	
	public float fisherRange;
	
	private float colorsNumber;
	
	public float colorsTimeIncrease;
	
	public int maxColors;

	public float GameTime;
	
	private float nextColorsIncrease;
	
	private float nextSpawnIncrease;
	
	private float nextFisherIncrease;
	
	private float nextSpawnTime;
	
	private float nextFisherSpeed;
	
	private UnityScript.Lang.Array bigColorsArray;
	
	public int minBallonSize;
	
	public int maxBallonSize;

	private float endGameTime;

	private bool end;

	public Sprite[] boatSprites;

	public Text scoreText;

	public Text timeText;

	public Text endGameText;


	// Use this for initialization
	public virtual void  Start ()
	{
		fishers = new UnityScript.Lang.Array ();
		nextColorsIncrease = Time.time + colorsTimeIncrease;
		nextSpawnIncrease = Time.time + spawnTimeIncrease;
		nextFisherIncrease = Time.time + fisherTimeIncrease;
		nextFisherSpeed = randomInRange (fisherSpeed, fisherRange);
		nextSpawnTime = Time.time + randomInRange (spawnSpeed, spawnRange);
		colorsNumber = minBallonSize;
		bigColorsArray = new UnityScript.Lang.Array ();
		endGameTime = Time.time + GameTime;
		end = false;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (end) {
			if(Input.GetButtonDown("Jump")){
				UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
			}
		} else {
			// Each colorsTimeIncrease seconds the longest possible balloon grows by one, until
			// colorsNumber reaches maxColors.
			if (colorsTimeIncrease > 0 && colorsNumber < maxColors) {
				if (nextColorsIncrease < Time.time) {
					colorsNumber += 1;
					nextColorsIncrease = Time.time + colorsTimeIncrease;
				}
			}
			
			if (spawnIncrease > 0) {
				if (nextSpawnIncrease < Time.time) {
					// Lowering spawnSpeed shortens the average gap between boats.
					spawnSpeed -= spawnIncrease;
					nextSpawnIncrease = Time.time + spawnTimeIncrease;
				}
			}
			
			if (fisherIncrease > 0) {
				if (nextFisherIncrease < Time.time) {
					fisherSpeed += fisherIncrease;
					nextFisherIncrease = Time.time + fisherTimeIncrease;
				}
			}
			
			if (nextSpawnTime < Time.time) {
				var actualFisher = addFisher ();
			
				// randomInt returns 0..max-1. With minBallonSize 2 and colorsNumber 4 the length
				// is 2 or 3, and with colorsNumber equal to minBallonSize it is always
				// minBallonSize.
				var length = (minBallonSize + randomInt ((int)(colorsNumber - minBallonSize)));
				bigColorsArray.Clear ();
				bigColorsArray.length = length;
				for (int i=0; i<length; i++) {
					// Each colour is drawn from 0..maxColors-1, independent of the length.
					bigColorsArray [i] = randomInt (maxColors);
				}
				actualFisher.initFisher (bigColorsArray, length, nextFisherSpeed, gameObject);
				// The speed for the next boat is drawn now, from the current fisherSpeed.
				nextFisherSpeed = randomInRange (fisherSpeed, fisherRange);
				nextSpawnTime = Time.time + randomInRange (spawnSpeed, spawnRange);
			}

			if (endGameTime < Time.time) {
				end = true;
				// Load runs before AddScore so the new score joins the stored list rather than
				// replacing it.
				SaveScore.Load();
				SaveScore.AddScore(new Score(score));
				SaveScore.Save();
				Destroy(bar);
				foreach (GameObject fisher in fishers) {
					Destroy(fisher);
				}
			}
		}
	}
	
	public virtual bool emitColor(int color) {
		int correct = 0;
		// Every boat hears the colour, so a single press can pop a balloon on several boats at
		// once.
		// The walk runs backwards, since a boat that sinks leaves the list.
		for (int i = fishers.length - 1; i >= 0; i--) {
			GameObject fisher = (GameObject)fishers [i];
			var fisherBhv = ((fisherScript)fisher.GetComponent (typeof(fisherScript)));
			if(fisherBhv.listenColor (color)){
				correct++;
			}
		}
		return correct > 0;
	}
	
	public virtual void  addScore ()
	{
		score ++;
	}
	
	public virtual fisherScript addFisher ()
	{
		// The y position is uniform between lowerLimit and upperLimit at the fixed initialX.
		var position = new Vector3(initialX, lowerLimit + (upperLimit-lowerLimit)*UnityEngine.Random.value);
		var actualFisher = (Instantiate(fisherPrefab, position, Quaternion.identity)) as GameObject;
		var image = ((SpriteRenderer)actualFisher.GetComponent(typeof(SpriteRenderer)));
		image.sprite = boatSprites [randomInt (boatSprites.Length)];
		fishers.push (actualFisher);
		return (fisherScript)actualFisher.GetComponent (typeof(fisherScript));
	}
	
	/// <summary>
	/// The whole list is scanned and only the last boat found with isDying is removed per call. die
	/// sets isDying before calling this.
	/// </summary>
	public virtual void  removeFisher ()
	{
		var actualPos = 0;
		var fisherToBeRemoved = -1;
		foreach (GameObject fisher in fishers) {
			var fisherBehavior = ((fisherScript)fisher.GetComponent (typeof(fisherScript)));
			if (fisherBehavior.isDying) {
				fisherToBeRemoved = actualPos;
			}
			actualPos++;
		}
		if (fisherToBeRemoved > - 1) {
			fishers.RemoveAt (fisherToBeRemoved);
		}
	}
	
	/// <summary>
	/// A midpoint of 3 with range 1 gives a value between 2 and 4.
	/// </summary>
	public virtual float randomInRange (float midPoint, float range)
	{
		var min = midPoint - range;
		return min + (2 * range * UnityEngine.Random.value);
	}
	
	
	public virtual int randomInt (int max)
	{
		if (max == 0) {
			return 0;
		}
		// Random.value can be exactly 1, which would give max, so that case is clamped to max - 1.
		int toReturn = (int)Mathf.Floor (UnityEngine.Random.value * max);
		if (toReturn == max) {
			toReturn = max - 1;
		}
		return toReturn;
	}

	public virtual void OnGUI() {
		scoreText.text = "Pontos: " + score;
		// Shows whole seconds left, flooring the remaining time.
		timeText.text = "" + Mathf.Floor(endGameTime - Time.time);
		if (end) {
			endGameText.text = "Muito bem você conseguiu afundar " + score + " barcos\n Presione a barra para sair";
		} else {
			endGameText.text = "";
		}
	}
	
}
