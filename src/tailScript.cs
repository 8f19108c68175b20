using UnityEngine;

public class tailScript : MonoBehaviour {

	public float upperLimit;
	public float lowerLimit;
	public float speed;

	public float rotatePercent;

	public virtual void Update () {
		rotatePercent += speed * Time.deltaTime;
		if (rotatePercent >= 1) {
			rotatePercent = 1;
			speed *= -1;
		} else if (rotatePercent <= 0) {
			rotatePercent = 0;
			speed *= -1;
		}
		// The rotation speed follows the sign of speed, swinging the object back and forth across
		// the range between lowerLimit and upperLimit.
		gameObject.transform.Rotate (0, 0, (upperLimit - lowerLimit) * speed * Time.deltaTime);
	} 
}
