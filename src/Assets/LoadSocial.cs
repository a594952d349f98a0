/*
 * Button handlers that open platform leaderboard and achievement screens. The three planet methods
 * each call LoadSocialEnvironment, which opens the Steam leaderboards. LoadSocialDynamic picks one
 * of them from SurfaceButtons.GetCurrentPlanet() and does nothing for any other value.
 * LoadAchievements tries Game Center, Google Play and Steam one after another, so one call can
 * open more than one UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadSocial : MonoBehaviour {
    public Image gameCenterImage;
    public Image playStoreImage;

    void Start() {
    
    }

    public void LoadSocialCentauri()
    {
        LoadSocialEnvironment("centauriSet");
    }


    public void LoadSocialCalypso()
    {
        LoadSocialEnvironment("calypsoSet");
    }

    public void LoadSocialLoki()
    {
        LoadSocialEnvironment("lokiSet");
    }

    public void LoadSocialDynamic() {
        switch ((PlanetChoices)SurfaceButtons.GetCurrentPlanet()) {
            case PlanetChoices.AlphaCentauri:
                LoadSocialCentauri();
                break;
            case PlanetChoices.AlphaCalypso:
                LoadSocialCalypso();
                break;
            case PlanetChoices.AlphaLoki:
                LoadSocialLoki();
                break;
        }
    }

    private void LoadSocialEnvironment(string iOSLeaderboard)
    {
        MySteamManager.ShowLeaderboards();
    }


    public void LoadAchievements()
    {
        if(GameCenterManager.IsInitialized) {
            GameCenterManager.ShowAchievements();
        }
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
            GooglePlayManager.instance.ShowAchievementsUI();
        }
        else {
            // Shown whenever Google Play is not connected, even when Game Center or Steam did
            // open.
            AndroidMessage.Create("ACHIEVEMENTS", "Cannot load achievements, disconnected");
        }

        if (MySteamManager.Initialized) {
            MySteamManager.ShowAchievements();
        }
    }
}
