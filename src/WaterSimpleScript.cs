/*
 * Scrolls the renderer's material texture offset by offestValue on every physics step.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour {
	private Renderer rend;
	public Vector2 offestValue;
	void Start () {
		rend = renderer;

	}
	 
	void FixedUpdate () {
		rend.material.mainTextureOffset += offestValue; 
	}
}
