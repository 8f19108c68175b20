/*
 * Runs the menu with the Jump button alone. A short press moves the highlight through four
 * buttons. A press held longer than timeWait loads scene options[position], either when the timer
 * passes while the button is still held or on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuBarScript : MonoBehaviour {

	public float timePressed;
	public bool isPressioned;
	public float timeWait;

	public float deltaTime;

	public int index;
	public int position;
	public string[] options;

	public GameObject[] buttons;

	private float enterSceneTime;

	// Use this for initialization
	public virtual void Start () {
		deltaTime = 0;
		isPressioned = false;
		timeWait = 1;
		index = 0;
		position = 0;
		enterSceneTime = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		startTimer ();
		checkUp ();
		// enterSceneTime is 0 when nothing is pending, so the scene loads only during a held press
		// that outlasts timeWait.
		if ((enterSceneTime > 0) && (enterSceneTime < Time.time)) {
			changeScene(); 
		}
	}

	public virtual void startTimer() {
		if (Input.GetButtonDown("Jump") && !isPressioned) {
			timePressed = Time.time;
			enterSceneTime = Time.time + timeWait;
			isPressioned = true;
		}
	}

	public virtual void checkUp() {
		if (Input.GetButtonUp("Jump") && isPressioned) {
			// Clearing enterSceneTime stops Update from loading the scene a second time after
			// release.
			enterSceneTime = 0;
			deltaTime = Time.time - timePressed;
			if (deltaTime > timeWait) {
				isPressioned = false;
				changeScene();
			} else {
				isPressioned = false;
				changeOption();
			} 
		}
	}

	public virtual void changeScene() {
		SceneManager.LoadScene (options[position]);
	}

	public virtual void changeOption() {
		// position cycles 0,1,2,3 and then back to 0, so buttons needs four entries.
		if (position < 3) {
			position += 1;
		} else {
			position = 0;
		}
		for (int i = 0; i < 4; i++) {
			buttons[i].SetActive(false);
		}
		buttons[position].SetActive (true);
	}

}
