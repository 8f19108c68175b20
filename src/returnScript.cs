/*
 * Loads the menu on the second Jump press; the first press only sets count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class returnScript : MonoBehaviour {

	public bool count;

	public virtual void Start () {
		count = false;
	}
	
	public virtual void Update () {
		if (Input.GetButtonDown ("Jump")) {
			if (count) {
				SceneManager.LoadScene ("menu");
			} else {
				count = true;
			}
		}
	} 
}
