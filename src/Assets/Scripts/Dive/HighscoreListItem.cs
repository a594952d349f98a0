/*
 * Records this item's position among its siblings and finds a second Text inside each assigned
 * name and score label.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscoreListItem : MonoBehaviour
{
    public Text userName;
    public Text highscore;

    Text userName3D;
    Text highscore3D;

    int indexOrder;

    void Awake()
    {
        indexOrder = transform.GetSiblingIndex();

        if (userName != null)
        {
            // GetComponentsInChildren lists the label's own Text first, so index 1 is the first
            // Text below it. A label with no such child throws.
            userName3D = userName.GetComponentsInChildren<Text>()[1];
        }

        if (highscore != null)
        {
            highscore3D = highscore.GetComponentsInChildren<Text>()[1];
        }
    }
}
