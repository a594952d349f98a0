/*
 * On scene start, each existing global music object on BaseManager goes to
 * AudioHelper.FadeAudioObject with -0.25f. The scores track is created and faded with 0.25f only
 * while its static field is null; otherwise nothing is created or faded for it.
 */
using UnityEngine;

/// <summary>
/// Manages Music On the Scores Scene.
/// </summary>
public class ScoresSceneManager : MonoBehaviour
{
    void Start()
    {


        /// <summary>
        /// Intro Music
        /// </summary>
        if (BaseManager.globalIntroMusic != null)
        {
            // Each fade runs as a coroutine on this component, so it stops if this object is
            // destroyed.
            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalIntroMusic, -0.25f));


        }

        /// <summary>
        /// Menu Music
        /// </summary>
        if (BaseManager.globalMenuMusic != null)
        {

            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalMenuMusic, -0.25f));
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


        // Scores Music
        if (BaseManager.globalScoresMusic == null)
        {
            // Kept in the static field so later starts skip this block.
            BaseManager.globalScoresMusic = AudioHelper.CreateGetFadeAudioObject(BaseManager.instance.scoresMusic, true, BaseManager.instance.fadeClip, "Audio-ScoresMusic");

            StartCoroutine(AudioHelper.FadeAudioObject(BaseManager.globalScoresMusic, 0.25f));


        }

    }
}
