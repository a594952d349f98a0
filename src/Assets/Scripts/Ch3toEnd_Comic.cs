/*
 * Comic screen capped at 30 fps; its surface call unlocks the Ganymede map and loads the master
 * menu.
 */
using UnityEngine;

public class Ch3toEnd_Comic : MonoBehaviour {
  private void Awake()
  {
    Application.targetFrameRate = 30;
  }


  public void GoToSurface()
  {
    SurfaceButtons.SetUnlockPlanet(ShopItem_Map.GanymedeMap);
    UtilityManager.LoadMasterMenu();
  }
}
