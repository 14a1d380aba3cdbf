/*
 * Destroys its GameObject once more than LifeTime seconds have passed since it began updating.
 */
using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour {

	public float LifeTime;
	float timer;
	
	void Start () {
	}

	void Update () {
	
		if(timer > LifeTime)
		{
			Destroy(gameObject);
		}
		else
		{
			timer+=Time.deltaTime;
		}
	}
}
