/*
 * When the scene starts, the player is frozen and hidden for a cutscene: the controller is
 * disabled and the pause button made non-interactable. A tenth of a second later, the current
 * biome's front object is switched off.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class CutsceneTime : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        UtilityManager.GetPlayerController().enabled = false;
        UtilityManager.GetGUI().PauseButton.interactable = false;
        // Invoke finds the method by this string, so renaming SHITTYHACKLULZ also requires
        // changing this string.
        Invoke("SHITTYHACKLULZ", 0.1f);
        UtilityManager.GetPlayer().HidePlayer(true);
    }
    void SHITTYHACKLULZ()
    {
        UtilityManager.GetLevel().CurrentBiome.FrontObject.SetActive(false);
    }
    List<Button> ReturnButtons(Transform trans)
    {
        List<Button> list = new List<Button>(trans.GetComponents<Button>());
        foreach (Transform transform in trans)
        {
            list.AddRange(ReturnButtons(transform));
        }
        return list;
    }
}
