/*
 * Shows an Android interstitial through a Java class whenever the resource manager raises its
 * new-scene event, except in the scene named menu. Show records either success or the exception
 * message, and OnGUI prints it across the screen when DebugMode is on.
 */
using UnityEngine;
using System;

public class FullScreenBannerCustom: MonoBehaviour
{
	public bool DebugMode;
	string msg = string.Empty;

	void Awake()
	{
		CustomResourcesManager.Instance.NewSceneEvent += HandleNewSceneEvent;
	}

	void HandleNewSceneEvent()
	{
		if(Application.loadedLevelName != "menu")
		{
			Show();
		}
	}

	public void Show()
    {
        try
        {
            AndroidJavaObject eventClass = new AndroidJavaObject("com.am.events.Event");
            eventClass.CallStatic("showInterstitial");
			
			msg = "Success!";
        }
        catch (Exception e)
        {
            msg = e.Message;
        }
    }
	
	void OnGUI()
	{
		if(DebugMode)
		{
			GUI.Label(new Rect(0,0, Screen.width, Screen.height), msg);
		}
	}
	
}
