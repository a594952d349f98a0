/*
 * On start, finds each Image on this object and its active children and gives every one the PC
 * sprite, replacing its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsoleButton1 : MonoBehaviour
{
    public Sprite ps_1;
    public Sprite xbox_1;
    public Sprite wii_1;
    public Sprite pc_1;


    public Image[] images;
    public GameObject button1;

    // Use this for initialization
    void Start()
    {
       
        // Replaces any array assigned in the Inspector; inactive children are left out by this
        // call's default.
        images = gameObject.GetComponentsInChildren<Image>();
        foreach (Image image in images)
        {
            image.sprite = pc_1;
        }
    }
}
