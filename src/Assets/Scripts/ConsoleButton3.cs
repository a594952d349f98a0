/*
 * On start, finds each Image on this object and its active children and gives every one the PC
 * sprite, replacing its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsoleButton3 : MonoBehaviour
{
    public Sprite ps_3;
    public Sprite xbox_;
    public Sprite wii_3;
    public Sprite pc_3;


    public Image[] images;
    public GameObject button3;

    // Use this for initialization
    void Start()
    {       
        // Replaces any Inspector-assigned array; inactive children are left out by this call's
        // default.
        images = gameObject.GetComponentsInChildren<Image>();
        foreach (Image image in images)
        {
            image.sprite = pc_3;
        }
    }
}
