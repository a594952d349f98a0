/*
 * Story dialogue for the current mission is played one window at a time before the dive begins.
 * Start reads the mission from the level goal, then either begins window 1 or skips straight to
 * the game start animation. Each ContinueClick runs ClearWindow, which slides the current speaker
 * and text window out, advances windowNum and starts SlideInWindow for the next entry from
 * StoryDialogContent. The animating, clearing and finished flags are shared between these
 * coroutines, so a click during a slide-in cuts it short instead of queuing extra windows. An
 * entry whose faces are both NULL ends the dialogue: time is frozen, the music fades out, the
 * start animation is shown and this object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml.Serialization;

public class StoryDialog : MonoBehaviour
{
    public GameObject gameStartAnimation;

    public Animator diverSpriteAnim;
    public Animator buddySpriteAnim;

    public Animator windowAnim;
    public Animator diverAnim;
    public Animator buddyAnim;

    public Button windowButton;

    public Image windowImage;
    public Image windowImage2;

    public Text text;
    public Text text3D;
    public Text name;
    public Text name3D;

    public Color diverNameCol;
    public Color diverNameCol3D;
    public Color buddyNameCol;
    public Color buddyNameCol3D;

    public Sprite diverWindow;
    public Sprite buddyWindow;

    public AudioClip boop1;
    public AudioSource dialogMusic;

    /// <summary>
    /// Each slide phase waits this long, so a full clear takes two delays (1 s) before the next
    /// window.
    /// </summary>
    static float animDelay = 0.5f;

    MissionName mission;
    int windowNum;
    bool isDiver,animating,finished,clearing;
    Coroutine slideIn;

    GameObject tutorialObj;

    public static bool skipDialogue;


    void Start()
    {
        UtilityManager.cutsceneActive = true;
        if (tutorialObj != null)
        {
            tutorialObj.SetActive(false);
        }

        if (gameStartAnimation == null)
        {
            gameStartAnimation = Instantiate(Resources.Load("Dives/2 Start")) as GameObject;
        }

        // Without a goal, Start returns here, so cutsceneActive stays set and the button's
        // navigation and selection below are never configured.
        if (UtilityManager.GetLevel().goal != null)
        {
            mission = UtilityManager.GetLevel().goal.missionName;
        }
        else
        {
            return;
        }


        // skipDialogue works once: it is reset when consumed, so the next dialogue plays normally.
        if (!skipDialogue && SettingButtons.DialogEnabled)
        {
            windowNum = 1;
            finished = false;
            slideIn = StartCoroutine(SlideInWindow());
        }
        else
        {
            skipDialogue = false;
            gameStartAnimation.SetActive(true);
            gameObject.SetActive(false);
        }

        // Navigation is turned off and the button is selected so that directional input cannot
        // move focus away from it.
        Navigation a = windowButton.navigation;
        a.mode = Navigation.Mode.None;
        windowButton.navigation = a;
        EventSystem.current.SetSelectedGameObject(windowButton.gameObject);
    }

    public void ContinueClick()
    {
        // Clicks after the last window, or while a clear is already running, are ignored so no
        // window is skipped.
        if (!finished && !clearing)
        {
            StartCoroutine(ClearWindow());
        }
    }

    IEnumerator ClearWindow()
    {
        clearing = true;
        // If a slide-in is still running, it is stopped and both portraits snap to their null
        // states instead of playing an outro.
        if (animating)
        {
            StopCoroutine(slideIn);
            diverAnim.Play("Null_Diver");
            buddyAnim.Play("Null");
        }
        else
        {
            if (isDiver)
            {
                diverAnim.Play("Diver_OutroSlide");
            }
            else
            {
                buddyAnim.Play("Buddy_OutroSlide");
            }
        }

        yield return new WaitForSeconds(animDelay);

        windowAnim.Play("TextWindow_Outro");

        yield return new WaitForSeconds(animDelay);

        windowNum++;
        clearing = false;
        slideIn = StartCoroutine(SlideInWindow());
    }

    IEnumerator SlideInWindow()
    {
        StoryDialogContent.DialogObj dialogObj = StoryDialogContent.ReturnMissionText(mission, windowNum);


        // Both faces being NULL marks the end of the mission's dialogue.
        if (dialogObj.diverFace == StoryDialogContent.DiverEmotions.NULL && dialogObj.buddyFace == StoryDialogContent.BuddyEmotions.NULL)
        {
            finished = true;

            windowButton.interactable = false;
            if (animating)
            {
                StopCoroutine(slideIn);
                diverAnim.Play("Null_Diver");
                buddyAnim.Play("Null");
            }

            // Once timeScale is 0, WaitForSeconds would never finish, so the waits below use real
            // time and unscaledDeltaTime.
            Time.timeScale = 0f;

            diverSpriteAnim.SetTrigger("Outro");
            buddySpriteAnim.SetTrigger("Outro");

            float timer = Time.realtimeSinceStartup + 0.1f;
            while (timer > Time.realtimeSinceStartup)
            {
                yield return null;
            }
            float decrement = 2f;
            // At 2 per second, music at volume 1 fades out in about 0.5 s of real time.
            while (dialogMusic.volume > 0f)
            {
                dialogMusic.volume -= decrement * Time.unscaledDeltaTime;
                yield return null;
            }

            gameStartAnimation.SetActive(true);
            Invoke("RestoreTutorialObj", 4f);
            Destroy(gameObject);
        }
        else
        {
            // Stays true until the emotion trigger is set, which lets ClearWindow interrupt a
            // slide-in.
            animating = true;
            if (dialogObj.dialogSpeaker == StoryDialogContent.DialogObj.Speaker.Diver)
            {
                name.text = "Diver:";
                name3D.text = "Diver:";

                name.color = diverNameCol;
                name3D.color = diverNameCol3D;

                windowImage.sprite = diverWindow;
                windowImage2.sprite = diverWindow;
            }
            else
            {
                name.text = "Buddy:";
                name3D.text = "Buddy:";

                name.color = buddyNameCol;
                name3D.color = buddyNameCol3D;

                windowImage.sprite = buddyWindow;
                windowImage2.sprite = buddyWindow;
            }
            text.text = dialogObj.dialogText;
            text3D.text = dialogObj.dialogText;
            windowAnim.Play("TextWindow_Intro");
            
            AudioHelper.CreatePlayAudioObject(boop1);

            if (dialogObj.dialogSpeaker == StoryDialogContent.DialogObj.Speaker.Diver)
            {
                isDiver = true;
                diverAnim.Play("Diver_IntroSlide");

                yield return new WaitForSeconds(animDelay);

                // The trigger name is the enum member's name, so the animator's triggers must
                // match those names exactly.
                diverAnim.SetTrigger(dialogObj.diverFace.ToString());
            }
            else
            {
                isDiver = false;
                buddyAnim.Play("Buddy_IntroSlide");

                yield return new WaitForSeconds(animDelay);

                buddyAnim.SetTrigger(dialogObj.buddyFace.ToString());
            }
            animating = false;
        }
    }

    void RestoreTutorialObj()
    {
        if(tutorialObj != null)
        {
            tutorialObj.SetActive(true);
        }
    }
}
