/*
 * Moves a projectile along world z, backward when Inverse is set, and destroys it after about one
 * second. When it collides with an AI fighter, it deals Damage, spawns an explosion and destroys
 * itself.
 */
using UnityEngine;

public class Fireball : MonoBehaviour {

	public float Speed;
	public int Damage;
	public GameObject Explosion;

	float lifetimer;
	float Lifetime = 1;

	public bool Inverse;

	void Start () {
	}

	void Update () {

		if(lifetimer > Lifetime)
		{
			Destroy(gameObject);
		}
		else
		{
			lifetimer+=Time.deltaTime;
		}

		transform.position += (Inverse ? -Vector3.forward : Vector3.forward) * Speed * Time.deltaTime;
	
	}

	void OnCollisionEnter(Collision other) 
	{
		if(other.gameObject.GetComponent<Fighter>().AI)
		{
			other.gameObject.GetComponent<Fighter>().TakeDamage(Damage);
			Instantiate(Explosion, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}

}
