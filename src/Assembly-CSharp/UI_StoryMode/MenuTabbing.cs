/*
 * In Start, fills the four corner labels and their 3D copies with fixed key hints: 1 and 2 on top,
 * Q and E on the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTabbing : MonoBehaviour  
{
    public Text TopLeft, TopRight, BottomLeft, BottomRight;
    public Text TopLeft3D, TopRight3D, BottomLeft3D, BottomRight3D;
	// Use this for initialization
	void Start () 
    {
        TopLeft.text = "1";
        TopLeft3D.text = "1";
        TopRight.text = "2";
        TopRight3D.text = "2";
        BottomLeft.text = "Q";
        BottomLeft3D.text = "Q";
        BottomRight.text = "E";
        BottomRight3D.text = "E";
    }
}
