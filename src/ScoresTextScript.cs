using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ScoresTextScript : MonoBehaviour {

	public float Speed, Lifetime;
	public int Scores;
	
	private float currentLifetime;

	// Use this for initialization
	void Start () {
		if (transform.childCount > 0)
		{
			ScoresTextScript s = transform.GetChild(0).GetComponent<ScoresTextScript>();
			// The child is given the same score, and its text is set again, so it shows the same
			// text even when its own Start ran first.
			s.Scores = this.Scores;
			s.Start();
		}
		currentLifetime = 0f;
		string text = string.Empty;
		if (Scores > 0)
			text += "+";
		text += Scores.ToString();
		GetComponent<GUIText>().text = text;
	}
	
	// Update is called once per frame
	void Update () {
		// Only an object with a child moves and expires; the child moves with its parent.
		if (transform.childCount > 0)
		{
			if (currentLifetime > Lifetime)
			{
				Destroy(this);
				Destroy(gameObject);
			}
			else
			{
				currentLifetime += Time.deltaTime;
				transform.position += new Vector3(0, Speed*Time.deltaTime, 0);
			}
		}
	}
}
