/*
 * Each time this object is enabled, it becomes the EventSystem's selected object, so menu
 * navigation starts from it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Console_MenuSelectionStart : MonoBehaviour {

    void OnEnable()
    {
        EventSystem.current.SetSelectedGameObject(gameObject);
    }
}
