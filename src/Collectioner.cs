/*
 * Counts the tagged objects this body collides with. Start totals how many objects carry
 * ObjectTag, each collision with one spawns an optional effect, raises CurrentCount and destroys
 * the object, and Update switches the shared interface to Win once the count reaches the total.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour {

	public GameObject Explosion;
	public string ObjectTag;

	public bool ShowInfo;

	public int TotalCount;
	public int CurrentCount;

	void Start () {

		// The total is counted once, so tagged objects created later are not included in it.
		TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;

	}

	void Update () {
	
		if(ShowInfo)
		{
			UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
		}

		// With no tagged objects at Start, 0 >= 0 holds and Win is set on the first frame.
		if(CurrentCount >= TotalCount && UserInterface.Instance.Mode != InterfaceMode.Win)
		{
			UserInterface.Instance.Mode = InterfaceMode.Win;
		}

	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == ObjectTag)
		{
			if(Explosion != null)
			{
				Instantiate(Explosion, other.transform.position, other.transform.rotation);
			}
			CurrentCount++;
			Destroy(other.gameObject);
		}

	}
}
