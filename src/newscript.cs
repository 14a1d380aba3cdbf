/*
 * Eases the object's local z rotation from 270 toward 360 degrees with SmoothDamp, using a
 * smoothing time of twenty frame durations.
 */
using UnityEngine;

public class newscript : MonoBehaviour {
	public float timer = 2;
	float _angle = 270;
	float targetAngle = 360f;
	float angleSpeed;
	void Start () {
	}
	void Update () {

		_angle = Mathf.SmoothDamp(_angle, targetAngle, ref angleSpeed, Time.deltaTime*20);
		transform.localEulerAngles = new Vector3(0, 0, _angle);

	}
}
