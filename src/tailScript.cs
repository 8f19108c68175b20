using UnityEngine;

public class tailScript : MonoBehaviour {

	public float upperLimit;
	public float lowerLimit;
	public float speed;

	public float rotatePercent;

	public virtual void Update () {
		float lastPercent = rotatePercent;
		rotatePercent += speed * Time.deltaTime;
		if (rotatePercent >= 1) {
			rotatePercent = 1;
			speed *= -1;
		} else if (rotatePercent <= 0) {
			rotatePercent = 0;
			speed *= -1;
		}
		// The rotation follows rotatePercent, swinging the object back and forth across
		// the range between lowerLimit and upperLimit.
		gameObject.transform.Rotate (0, 0, (upperLimit - lowerLimit) * (rotatePercent - lastPercent));
	} 
}
