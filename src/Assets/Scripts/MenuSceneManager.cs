/*
 * Starts the menu scene's music. Any intro, scores, game or end music held by BaseManager fades
 * out at a quarter of full volume per second, so four seconds from full, and is then stopped and
 * destroyed. Menu music is made only when none exists yet.
 */
using UnityEngine;

/// <summary>
/// Manages Music On The Main Menu Scene.
/// </summary>
public class MenuSceneManager : MonoBehaviour
{
    void Start()
    {
        /// <summary>
        /// Intro Music
        /// </summary>
        if (BaseManager.globalIntroMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalIntroMusic, -0.25f));

            
        }
        /// <summary>
        /// Scores Music
        /// </summary>
        if(BaseManager.globalScoresMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalScoresMusic, -0.25f));
        }

        //Game Music
        if (BaseManager.globalGameMusic != null)
        {

            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalGameMusic, -0.25f));
        }

        //End Music
        if (BaseManager.globalEndMusic != null)
        {

            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalEndMusic, -0.25f));
        }

        // Menu Music
        if (BaseManager.globalMenuMusic == null)
        {
            // Made to survive scene loads and to start silent, then kept in the static so that
            // later menu scenes reuse it.
            BaseManager.globalMenuMusic = AudioHelper.CreateGetFadeAudioObject(BaseManager.instance.menuMusic, true, BaseManager.instance.fadeClip, "Audio-MenuMusic");

            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalMenuMusic, 0.25f));
        } 
    }
}
