/*
 * Drives the purchase popup and music previews. RequestPurchase shows the price that the selected
 * shop row published in SurfaceButtons.currentItemPrice, and ConfirmPurchase passes the purchase
 * to the SurfaceButtons on the main camera. Previewing takes two calls: SetCurrentTrack picks a
 * clip, then PreviewMusic plays it through a static AudioSource that outlives this component.
 * OnPreviewingMusic is raised on start and stop, and a timed ResetButton ends the preview when the
 * clip finishes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MasterMenuShopUtility : MonoBehaviour
{
    public delegate void PreviewingMusic(bool active);

    /// <summary>
    /// Raised with true when a preview starts, and with false when it is switched off by hand or
    /// ended by ResetButton.
    /// </summary>
    public static event PreviewingMusic OnPreviewingMusic;

    private SurfaceButtons masterMenu;

    public GameObject purchasePopUp;
    public Text purchasePopUpCost;
    public Text purchasePopUpCost3D;

    public AudioClip triggerSoundRequest;
    public AudioClip triggerSoundConfirm;
    public AudioClip triggerSoundCancel;
    public AudioClip tabSelectSound;

    public Toggle noPurchase;

    // assign to show preview of/play surf music for planet
    public AudioClip song_red;
    public AudioClip song_twwp;
    public AudioClip song_cc;
    //assuming defaults
    public AudioClip song_centauri;
    public AudioClip song_calypso;
    public AudioClip song_loki;

    public Toggle songPreviewButton;

    /// <summary>
    /// Built once in Awake from the song fields, in the index order SetCurrentTrack uses: 0 red, 1
    /// twwp, 2 cc, 3 centauri, 4 calypso, 5 loki. Later changes to those fields are not reflected
    /// here.
    /// </summary>
    private AudioClip[] clips;

    private AudioClip selectedClip;

    /// <summary>
    /// Static, so a playing preview survives this component being destroyed and recreated, and
    /// every instance controls the same track.
    /// </summary>
    private static AudioSource currentTrack;

    private void Awake()
    {
        // RequestPurchase and ConfirmPurchase do nothing when no SurfaceButtons is found on the
        // main camera at this point.
        masterMenu = Camera.main.GetComponent<SurfaceButtons>();

        clips = new AudioClip[] { song_red, song_twwp, song_cc, song_centauri, song_calypso, song_loki };
        // keep the toggle on if a preview track is still playing,
        // since MasterMenuShopUtility instance is probably destroyed/re-instantiated
        if (currentTrack != null && songPreviewButton != null)
        {
            songPreviewButton.isOn = true;
        }
    }

    private void OnEnable()
    {
    }

    public void RequestPurchase()
    {
        if (masterMenu != null)
        {
            AudioHelper.CreatePlayAudioObject(triggerSoundRequest);
            if (MarketplaceScript.ItemDoublerActive)
            {
                purchasePopUpCost.text = SurfaceButtons.currentItemPrice.ToString();
                purchasePopUpCost3D.text = SurfaceButtons.currentItemPrice.ToString();
            }
            else
            {
                purchasePopUpCost.text = SurfaceButtons.currentItemPrice.ToString();
                purchasePopUpCost3D.text = SurfaceButtons.currentItemPrice.ToString();
            }

            purchasePopUp.SetActive(true);
        }
    }

    public void ConfirmPurchase()
    {
        if (masterMenu != null)
        {
            // Clears button and axis state for the rest of the frame, so the confirming press is
            // not read again by other input handlers.
            Input.ResetInputAxes();
            AudioHelper.CreatePlayAudioObject(triggerSoundConfirm);
            masterMenu.ConfirmPurchase();
            purchasePopUp.SetActive(false);
        }

    }

    public void CancelPurchase()
    {
        // Same input reset as ConfirmPurchase. Cancelling works even when masterMenu was not
        // found.
        Input.ResetInputAxes();
        AudioHelper.CreatePlayAudioObject(triggerSoundCancel);
        purchasePopUp.SetActive(false);
    }

    public void SelectTab()
    {
        AudioHelper.CreatePlayAudioObject(tabSelectSound);
    }

    // -1 passed if music shop is just rendered
    public void SetCurrentTrack(int trackNum)
    {
        // trackNum is expected to be -1 or 0 to 5. The clip stays null for a planet other than the
        // three listed, or for an index of 6 or more, and PreviewMusic then has nothing to play.
        AudioClip clip = null;
        if (trackNum == -1)
        {
            PlanetChoices planet = (PlanetChoices)SurfaceButtons.GetCurrentPlanet();
            if (planet == PlanetChoices.AlphaCentauri)
            {
                clip = song_centauri;
            }
            else if (planet == PlanetChoices.AlphaCalypso)
            {
                clip = song_calypso;
            }
            else if (planet == PlanetChoices.AlphaLoki)
            {
                clip = song_loki;
            }
        }
        else if (trackNum < clips.Length)
        {
            clip = clips[trackNum];
        }
        selectedClip = clip;
    }

    // if preview button is on, update/set the current track if it is playing a track already
    public void PreviewMusic(bool active)
    {
        // Switching off stops and destroys the shared track, clears the toggle and notifies
        // listeners. It also cancels the pending ResetButton, so that call cannot fire later for a
        // track that is already gone.
        if (!active)
        {
            // stop currently playing track
            if (currentTrack != null)
            {
                currentTrack.Stop();
                UnityEngine.Object.Destroy(currentTrack.gameObject);
                songPreviewButton.isOn = false;
                if (OnPreviewingMusic != null)
                {
                    OnPreviewingMusic(false);
                }

                CancelInvoke("ResetButton");
            }
            return;
        }

        // start new track if it doesn't exist
        if (selectedClip != null)
        {
            // Each call with a selected clip creates a new audio object and points the shared
            // currentTrack at it.
            GameObject go = AudioHelper.CreatePlayAudioObject_Mod(selectedClip);
            currentTrack = go.GetComponent<AudioSource>();
            if (OnPreviewingMusic != null)
            {
                OnPreviewingMusic(true);
            }

            if (currentTrack != null)
            {
                // Schedules the automatic stop for when the clip ends. For example, a 45 second
                // clip resets the toggle 45 seconds later unless PreviewMusic(false) cancels it
                // first.
                Invoke("ResetButton", currentTrack.clip.length);
            }
        }
    }

    /// <summary>
    /// Automatic end of a preview. It does the same teardown as switching the toggle off, minus the
    /// CancelInvoke, because this is the invoked call itself.
    /// </summary>
    private void ResetButton()
    {
        if (currentTrack != null)
        {
            currentTrack.Stop();
            songPreviewButton.isOn = false;
            if (OnPreviewingMusic != null)
            {
                OnPreviewingMusic(false);
            }

            UnityEngine.Object.Destroy(currentTrack.gameObject);
        }
    }

    public void SetShopListSelection(bool active)
    {
        // Acts only when the list opens while some UI object is already selected; otherwise the
        // current selection is left as it is.
        if (active && EventSystem.current.currentSelectedGameObject != null)
        {
            StartCoroutine(DelayedSelectionSet());
        }
    }

    private IEnumerator DelayedSelectionSet()
    {
        yield return null; //wait a frame
        // Picks the first Console_MenuSelectionStart found among this object and its children. An
        // empty result leaves the selection unchanged.
        Console_MenuSelectionStart[] options = gameObject.GetComponentsInChildren<Console_MenuSelectionStart>();
        Debug.LogError(EventSystem.current.currentSelectedGameObject);
        Debug.LogError(options);
        Debug.LogError(options.Length);
        if (options.Length > 0)
        {
            Console_MenuSelectionStart sel = options[0];
            Debug.LogError(sel);
            if (sel != null)
            {
                EventSystem.current.SetSelectedGameObject(sel.gameObject);
            }
        }
    }
}
