/*
 * Queues one clip per chosen colour and plays them in order, starting the next only when the
 * source is idle.
 */
using UnityEngine;
using System;


public class musicPlayerScript : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip[] sounds;
	private UnityScript.Lang.Array queue;
	public virtual void Start () {
		queue = new UnityScript.Lang.Array ();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (queue.length > 0) {
			if (!audioSource.isPlaying) {
				var toPlay = queue.Shift() as AudioClip;
				audioSource.clip = toPlay;
				audioSource.Play();
			}
		}
	}

	public virtual void playSound(int color) {
		// The colour index selects the clip, so sounds needs one per colour.
		queue.Push(sounds[color]);
	}

}
