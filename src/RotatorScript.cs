/*
 * Spins the object Speed degrees per second about RotateVector, pivoting on its renderer's bounds
 * center when BoundsCenterMode is set, otherwise on its own position.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour {
	
	public float Speed = 1;

	public Vector3 RotateVector = new Vector3(0, 1, 0);

	public bool BoundsCenterMode;

	void Start () {
	}

	void Update () {

			if(BoundsCenterMode)
			{
				transform.RotateAround (renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
			}
			else
			{
				transform.RotateAround (transform.position, RotateVector, Speed * Time.deltaTime);
			
			}
	}
}
