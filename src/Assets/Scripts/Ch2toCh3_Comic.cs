/*
 * Comic screen capped at 30 frames per second whose surface call unlocks the Loki map, then loads
 * the master menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ch2toCh3_Comic : MonoBehaviour
{

    private void Awake()
    {
        Application.targetFrameRate = 30;
    }


    public void GoToSurface()
    {
        SurfaceButtons.SetUnlockPlanet(ShopItem_Map.LokiMap);
    UtilityManager.LoadMasterMenu();
    }



}
