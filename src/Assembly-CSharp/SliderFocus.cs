using UnityEngine;

// Marks a slider of the settings; the menu checks whether it is enabled before Cancel closes it.
public class SliderFocus : MonoBehaviour {
}
