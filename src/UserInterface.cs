using UnityEngine;

/// <summary>
/// The level's interface mode and its text: the line at the top left, and one centred label on the
/// pause, win and loss screens.
/// </summary>
public class UserInterface : MonoBehaviour {

	public static UserInterface Instance;

	public InterfaceMode Mode;
	public string LeftUpText = string.Empty;

	GUIStyle centred;

	void Awake () {
		Instance = this;
		centred = new GUIStyle();
		centred.alignment = TextAnchor.MiddleCenter;
		centred.fontSize = 40;
	}

	void Update () {

		// Escape is also Android's back key. The pause menu stops time, which
		// CustomResourcesManager reports as its pause and resume events.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Mode == InterfaceMode.Game)
			{
				Mode = InterfaceMode.GameMenu;
				Time.timeScale = 0;
			}
			else if(Mode == InterfaceMode.GameMenu)
			{
				Mode = InterfaceMode.Game;
				Time.timeScale = 1;
			}
		}
	}

	public void Win()
	{
		Mode = InterfaceMode.Win;
	}

	public void Loose()
	{
		Mode = InterfaceMode.Loose;
	}

	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, Screen.width / 2, 30), LeftUpText);

		if(Mode == InterfaceMode.GameMenu)
		{
			GUI.Label(Interface.FullScreen, "Pause", centred);
		}
		else if(Mode == InterfaceMode.Win)
		{
			GUI.Label(Interface.FullScreen, "You win!", centred);
		}
		else if(Mode == InterfaceMode.Loose)
		{
			GUI.Label(Interface.FullScreen, "You lose!", centred);
		}
	}
}
