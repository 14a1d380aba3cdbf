using UnityEngine;

/// <summary>
/// Screen areas shared by the scripts that draw with IMGUI.
/// </summary>
public static class Interface {

	public static Rect FullScreen
	{
		get
		{
			return new Rect(0, 0, Screen.width, Screen.height);
		}
	}

	// The ad banner's area at the bottom of the screen; no banner is shown, so it has no height.
	public static Rect bannerRect = new Rect(0, Screen.height, Screen.width, 0);
}
