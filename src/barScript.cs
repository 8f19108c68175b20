/*
 * Turns the Jump button into a colour choice. While Jump is held, a cursor sweeps back and forth
 * between lowerLimit and upperLimit. On release, the cursor's position picks one of six colour
 * bands, plays that band's sound and asks the game master whether any boat wanted it. A wrong
 * colour blocks input for blockDelay seconds and hides the effects. Start must have set increment
 * from step before the first sweep.
 */
using UnityEngine;

public enum BARCOLORS
{
	ZERO,
	UM,
	DOIS,
	TRES,
	QUATRO,
	CINCO,
	SEIS,
}

public class barScript : MonoBehaviour
{
	
	// Use this for initialization
	public virtual void  Start ()
	{
		isMoving = false;
		isShooting = false;
		timeLimit = Time.time;
		cursorPercent = 0.5f;
		increment = step;
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (blocked) {
			if (blockedTime < Time.time) {
				effects [actualEffectColor].SetActive (true);
				blocked = false;
				// If Jump is still held when the block ends, the sweep restarts without a new
				// press.
				if (Input.GetButton("Jump")) {
					startMove();
				}
			}
		} else {
			if(Input.GetButtonDown("Jump")) {
				startMove();
			}
			if(Input.GetButtonUp("Jump")) {
				stopMove();
			}
			
			if(isMoving) {
				// With step 0.8 the cursor goes from 0 to 1 in 1.25 seconds, then the sign of
				// increment flips and it sweeps back.
				cursorPercent += increment*Time.deltaTime;
				if(cursorPercent >= 1) {
					cursorPercent = 1;
					increment *= -1;
				} else if (cursorPercent <= 0) {
					cursorPercent = 0;
					increment *= -1;
				}
				
			}
			if(isShooting) {
				if(timeLimit < Time.time) {
					isShooting = false;
					isColorSelected = false;
				}
			}
			
			// This maps cursorPercent onto the limits. For example, 0.25 with limits -2 and 2
			// gives x = -1.
			float posx = (upperLimit-lowerLimit)*cursorPercent + lowerLimit;
			
			var pos = cursor.transform.localPosition;
			pos.x = posx;
			cursor.transform.localPosition = pos;
		}
	}
	
	private float cursorPercent;
	
	public float upperLimit;
	
	public float lowerLimit;
	
	public GameObject cursor;
	
	public GameObject bar;
	
	public GameObject gameMaster;
	
	private int numberOfColors = 6;
	
	public bool isColorSelected;
	
	public bool isMoving;
	
	public bool isShooting;
	
	public float step;
	
	public float delay;
	
	private float increment;
	
	private float timeLimit;
	
	private float blockedTime;
	
	public float blockDelay;
	
	public bool blocked;
	
	public GameObject[] effects;

	private int lastEffectColor;
	private int actualEffectColor;

	public musicPlayerScript musicPlayerBhv;

	public virtual bool isRightColor(int color) {
		var masterBhv = ((gameMasterScript)gameMaster.GetComponent (typeof(gameMasterScript)));
		return masterBhv.emitColor(color);
	}

	public virtual void startMove() {
		isMoving = true;
		effects[actualEffectColor].SetActive(false);
	}

	public virtual void stopMove() {

		// cursorPercent 0.5 gives floor(3), which is band 3. A value of exactly 1 would give 6, so
		// it is clamped to 5.
		int colorIndex = (int)Mathf.Floor((numberOfColors * cursorPercent));
		if (colorIndex > numberOfColors - 1) {
			colorIndex = numberOfColors - 1;
		}

		isShooting = false;
		isColorSelected = false;
		effects [colorIndex].SetActive (true);
		musicPlayerBhv.playSound (colorIndex);
		// On a miss, both the previous and the new effect are hidden until the block expires.
		if (!isRightColor(colorIndex)) {
			blocked = true;
			blockedTime = Time.time + blockDelay;
			effects [actualEffectColor].SetActive (false);
			effects [colorIndex].SetActive (false);
		}

		isMoving = false;

		// This is the effect that Update re-enables when the block ends and that startMove hides.
		actualEffectColor = colorIndex;
	}

	public virtual void updateEffect() {
		// Same band rule as stopMove, clamped to 0..5.
		actualEffectColor = (int)Mathf.Floor((numberOfColors * cursorPercent));
		if (actualEffectColor > numberOfColors - 1) {
			actualEffectColor = numberOfColors - 1;
		}
		Debug.Log (actualEffectColor);
		Debug.Log (lastEffectColor);

		if (actualEffectColor != lastEffectColor) {
			effects [lastEffectColor].SetActive (false);
			effects [actualEffectColor].SetActive (true);
			lastEffectColor=actualEffectColor;
		}
	}

}
