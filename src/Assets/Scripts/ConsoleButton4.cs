/*
 * On start, finds each Image on this object and its active children and gives every one the PC
 * sprite, replacing its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsoleButton4 : MonoBehaviour
{
    public Sprite ps_4;
    public Sprite xbox_4;
    public Sprite wii_4;
    public Sprite pc_4;


    public Image[] images;
    public GameObject button4;

    // Use this for initialization
    void Start()
    {        
        // Replaces any array assigned in the Inspector; inactive children are left out by this
        // call's default.
        images = gameObject.GetComponentsInChildren<Image>();
        foreach (Image image in images)
        {
            image.sprite = pc_4;
        }
    }
}
