/*
 * Shows rekl only while the shared interface is in GameMenu mode and hides it otherwise, checked
 * every frame. Exit activates gameui and deactivates fullbaner.
 */
using UnityEngine;

public class activerek : MonoBehaviour {
	
	
	public GameObject rekl;
	public GameObject fullbaner;
	public GameObject gameui;
	bool exit;

	// Use this for initialization
	void Start () {
		exit=false;
	}

	// Update is called once per frame
	void Update () {
		
		if(UserInterface.Instance.Mode != InterfaceMode.GameMenu)
		{
			rekl.SetActive(false);
		}

		if(UserInterface.Instance.Mode == InterfaceMode.GameMenu)
		{
			rekl.SetActive(true);
		}

	
	}
public void Exit()
	{
		gameui.SetActive(true);
		fullbaner.SetActive(false);
		gameui.SetActive(true);
		exit=false;
	}	
}
