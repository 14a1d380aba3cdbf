using UnityEngine;

/// <summary>
/// Shakes the main camera when the player is hit: a small roll that is turned back after ShakeTime.
/// </summary>
public class CameraNewRotator : MonoBehaviour {

	public float Angle = 3;
	public float ShakeTime = 0.2f;

	float timer;

	public void Rotate()
	{
		// A hit during a shake only makes it last longer.
		if(timer <= 0)
		{
			Camera.main.transform.Rotate(new Vector3(0, 0, Angle));
		}
		timer = ShakeTime;
	}

	void Update () {
		if(timer > 0)
		{
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				Camera.main.transform.Rotate(new Vector3(0, 0, -Angle));
			}
		}
	}
}
