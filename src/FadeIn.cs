/*
 * Covers the screen with a one-pixel black texture for the first three seconds of a level,
 * blending that pixel toward transparent on every GUI pass.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {
	
	Texture2D black;

	void Start () 
	{
		black = new Texture2D(1, 1);
		black.SetPixels(new Color[1]{Color.black});
		black.Apply();

	}
	
	void OnGUI()
	{
		if(Time.timeSinceLevelLoad < 3)
		{
			GUI.DrawTexture(Interface.FullScreen, black, ScaleMode.StretchToFill, true);
			black.SetPixel(0, 0, Color.Lerp(black.GetPixel(0, 0), Color.clear, Time.timeSinceLevelLoad/2));
			black.Apply();
		}
	}
}
