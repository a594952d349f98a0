/*
 * Holds references to four category objects and exposes Back and ButtonBackClick as public
 * handlers.
 */
using UnityEngine;

public class AstroButtons : MonoBehaviour
{
    public GameObject modsCategory;
    public GameObject suitsCategory;
    public GameObject starmapCategory;
    public GameObject musicCategory;

    public void Back()
    {
    }

    public void ButtonBackClick()
    {
    }
}
