/*
 * Each Click shows a random BuddyText entry in this object's Text component, if there is one and
 * the array is not empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuddyTextGenerator : MonoBehaviour
{
    public string[] BuddyText;
    Text textBox;

    public void Click()
    {
        textBox = this.GetComponent<Text>();

        if (textBox != null && BuddyText.Length > 0)
        {
            // Random.Range with int arguments excludes its upper bound, so every index from 0
            // through Length - 1 can be picked.
            textBox.text = BuddyText[Random.Range(0, BuddyText.Length)];
        }
        
    }

}
