/*
 * Comic transition screen that runs at 30 frames per second; its surface call unlocks the Calypso
 * map, then loads the master menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ch1toCh2_Comic : MonoBehaviour
{

    private void Awake()
    {
        Application.targetFrameRate = 30;
    }


    public void GoToSurface()
    {
        SurfaceButtons.SetUnlockPlanet(ShopItem_Map.CalypsoMap);
        Debug.LogError("LOAD!");

        UtilityManager.LoadMasterMenu();
    }



}
