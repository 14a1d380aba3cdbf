/*
 * Opens a fixed app-store page when OnClick is called.
 */
using UnityEngine;

public class url : MonoBehaviour 
{
	public void OnClick ()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.solretor.RobotFight3D_asdk");
	}
}
