using UnityEngine;

/// <summary>
/// Copies this text onto its first child in black, used as a backdrop behind it.
/// </summary>
public class BackTextMaker : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.GetChild(0).guiText.text = this.guiText.text;
		transform.GetChild(0).guiText.fontSize = this.guiText.fontSize;
		transform.GetChild(0).guiText.color = Color.black;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
