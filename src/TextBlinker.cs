/*
 * Draws Text in TextRect with Style on each GUI pass and lowers the style's alpha by Speed per
 * second, destroying its GameObject once alpha reaches zero.
 */
using UnityEngine;

public class TextBlinker : MonoBehaviour
{
    public string Text;
    public Rect TextRect;
    public GUIStyle Style;
    public float Speed;

	void Start ()
    {
	}
	
	void Update ()
    {
        if (Style != null)
        {
            // For example, Speed 0.5 from alpha 1 removes the text after about two seconds.
            if (Style.normal.textColor.a > 0)
                Style.normal.textColor = new Color(Style.normal.textColor.r, Style.normal.textColor.g, Style.normal.textColor.b, Style.normal.textColor.a - Speed * Time.deltaTime);
            else
                Destroy(gameObject);
        }
	}

    void OnGUI()
    {
        if (Style != null)
            GUI.Label(TextRect, Text, Style);
    }
}
