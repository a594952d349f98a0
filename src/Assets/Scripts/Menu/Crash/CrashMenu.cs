/*
 * Plays the score tally shown on the crash tablet. Init hides every tally text for a living,
 * paused player, or resets them and starts TallyScore for a dead one. TallyScore runs three
 * stages: distance, star stuff and the speed multiplier. Each stage slides a background group in,
 * counts up on a foreground group, slides that out, then shows an updated final score after a
 * pause. All timing reads Time.realtimeSinceStartup because the menu runs at timeScale 0, and the
 * last stage saves the best score to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CrashMenu : MonoBehaviour
{
	[SerializeField] private Text tallyScoreBG;
	[SerializeField] private Text tallyScoreBG3D;
	[SerializeField] private Text tallyTypeBG;
	[SerializeField] private Text tallyTypeBG3D;

	[SerializeField] private Text tallyScoreFG;
	[SerializeField] private Text tallyScoreFG3D;
	[SerializeField] private Text tallyTypeFG;
	[SerializeField] private Text tallyTypeFG3D;

	[SerializeField] private Text finalScore;
	[SerializeField] private Text finalScore3D;
	[SerializeField] private Text highscoreText;

	[SerializeField] private Image tallyIconBG;
	[SerializeField] private Image tallyIconFG;

	/// <summary>
	/// Local positions for the slides. The background group moves from posHidden to posRevealed,
	/// and the foreground group leaves from posRevealed to posTallied.
	/// </summary>
	[SerializeField] private Vector3 posHidden;
	[SerializeField] private Vector3 posRevealed;
	[SerializeField] private Vector3 posTallied;

	[SerializeField] private Sprite tallyIconDistance;
	[SerializeField] private Sprite tallyIconStarStuff;

	/// <summary>
	/// incrementDelay is the real seconds between count-up steps and incrementValue the amount
	/// added per step. pauseBetweenScores is the wait before a final score appears, and
	/// slideoutSpeed the local units per second of every slide.
	/// </summary>
	[SerializeField] private float incrementDelay = 0.05f;
	[SerializeField] private float pauseBetweenScores = 1f;
	[SerializeField] private float slideoutSpeed = 5.0f;

	[SerializeField] private int incrementValue = 10;

	public Animator BuddyController;
	public Animator TabletController;
	public Animator highscoreLight;
	public CanvasGroup crashMenu;
	public CanvasGroup crashMenu_tallyGroupBG;
	public CanvasGroup crashMenu_tallyGroupFG;
	public CanvasGroup retryButton;
	public CanvasGroup continueButton;

	private bool interrupt;

	public void Init(Player player)
	{
		tallyIconBG.gameObject.SetActive(false);
		interrupt = false; 

		// For a living player this is a pause screen, so all tally elements are hidden and no
		// tally coroutine starts.
		if (player.IsAlive)
		{
			tallyTypeFG.enabled = false;
			tallyTypeFG3D.enabled = false;
			tallyTypeBG.enabled = false;
			tallyTypeBG3D.enabled = false;
			tallyIconBG.enabled = false;
			tallyIconFG.enabled = false;
			tallyScoreBG.enabled = false;
			tallyScoreBG3D.enabled = false;
			tallyScoreFG.enabled = false;
			tallyScoreFG3D.enabled = false;
			finalScore.enabled = false;
			finalScore3D.enabled = false;
			gameObject.SetActive(true);
		}
		else
		{
			tallyTypeFG.enabled = true;
			tallyTypeFG3D.enabled = true;
			tallyTypeBG.enabled = true;
			tallyTypeBG3D.enabled = true;
			tallyIconBG.enabled = true;
			tallyIconFG.enabled = true;
			tallyScoreBG.enabled = true;
			tallyScoreBG3D.enabled = true;
			tallyScoreFG.enabled = true;
			tallyScoreFG3D.enabled = true;
			finalScore.enabled = true;
			finalScore3D.enabled = true;
			// Texts are zeroed before the coroutine starts so nothing from an earlier run shows
			// during the first slide.
			tallyScoreBG.text = "0m";
			tallyScoreBG3D.text = "0m";
			tallyScoreFG.text = "0m";
			tallyScoreFG3D.text = "0m";
			finalScore.text = "0";
			finalScore3D.text = "0";
			gameObject.SetActive(true);
			StartCoroutine(TallyScore(player.DistanceFallen, player.CurrentScore, player.AverageSpeed));
		}
	}

	IEnumerator TallyScore(float distanceFallen, int starStuffCount, int multiplier)
	{
		// The multiplier is one higher than the speed, so an AverageSpeed of 0 scores x1 and 2
		// scores x3.
		multiplier ++;
		float timer = 0;
		int diveScore = 0;
		int starStuffScore = 0;
		int finalScoreCount = 0;
		// Distance is made positive and floored, e.g. -123.7 becomes 123.
		int diveDistance = Mathf.FloorToInt(Mathf.Abs(distanceFallen));
		ScoreTally_Reset("Distance", "+0");

		float startTime = Time.realtimeSinceStartup;
		float journeyLength = Vector3.Distance(posHidden, posRevealed);

		// Lerp clamps its fraction at 1, so the group reaches posRevealed once elapsed time times
		// slideoutSpeed covers journeyLength; a length of 10 at speed 5 takes 2 seconds.
		while (Vector3.Distance(crashMenu_tallyGroupBG.transform.localPosition, posRevealed) > 0.1f)
		{
			float distCovered = (Time.realtimeSinceStartup - startTime) * slideoutSpeed;
			float fracJourney = distCovered/journeyLength;
			crashMenu_tallyGroupBG.transform.localPosition = Vector3.Lerp (posHidden, posRevealed, fracJourney);
			yield return null;
		}
		// Snapping removes the remaining gap of up to 0.1. The background is hidden and the
		// foreground, which ScoreTally_Reset left at posRevealed, takes its place.
		crashMenu_tallyGroupBG.transform.localPosition = posRevealed;
		crashMenu_tallyGroupBG.alpha = 0;
		crashMenu_tallyGroupFG.alpha =  1;

		while (diveScore < diveDistance)
		{
			// A click or any touch skips the count-up by jumping straight to the target.
			if ( Input.GetMouseButtonDown(0) || Input.touches.Length > 0) {
				diveScore = diveDistance;
			}
			// timer starts at 0, so the first step fires on the first frame and each later step
			// waits incrementDelay.
			if (timer < Time.realtimeSinceStartup)
			{
				diveScore += incrementValue;
				tallyScoreFG.text = "+" + diveScore.ToString() + "m";
				tallyScoreFG3D.text = "+" + diveScore.ToString() + "m";
				timer = Time.realtimeSinceStartup + incrementDelay;
			}
			yield return null; 
		}

		// Steps of incrementValue can pass the target, e.g. 95 metres counts 10, 20 … 100, and a
		// skip can add one step more, so the exact distance is written back.
		diveScore = diveDistance;
		tallyScoreFG.text = "+" + diveDistance.ToString() + "m";
		tallyScoreFG3D.text = "+" + diveDistance.ToString() + "m";
		startTime = Time.realtimeSinceStartup;
		journeyLength = Vector3.Distance(posRevealed, posTallied);
		while (Vector3.Distance(crashMenu_tallyGroupFG.transform.localPosition, posTallied) > 0.1f)
		{
			float distCovered = (Time.realtimeSinceStartup - startTime) * slideoutSpeed;
			float fracJourney = distCovered/journeyLength;
			crashMenu_tallyGroupFG.transform.localPosition = Vector3.Lerp (posRevealed, posTallied, fracJourney);
			yield return null;
		}

		// The final score is hidden while the highscore light plays and reappears with the new
		// total after pauseBetweenScores.
		finalScore.gameObject.SetActive(false);
		finalScore3D.gameObject.SetActive(false); 
		crashMenu_tallyGroupFG.transform.localPosition = posTallied;
		crashMenu_tallyGroupFG.alpha = 0;

		highscoreLight.SetTrigger("HighscoreLightTrigger");

		timer = Time.realtimeSinceStartup + pauseBetweenScores;
		while (timer > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		// The first total is the distance alone.
		finalScore.text = diveScore.ToString();
		finalScore3D.text = diveScore.ToString();
		finalScore.gameObject.SetActive(true);
		finalScore3D.gameObject.SetActive(true); 
		ScoreTally_Reset("Star Stuff", "+0");
		startTime = Time.realtimeSinceStartup;
		journeyLength = Vector3.Distance(posHidden, posRevealed);
		while (Vector3.Distance(crashMenu_tallyGroupBG.transform.localPosition, posRevealed) > 0.1f)
		{
			float distCovered = (Time.realtimeSinceStartup - startTime) * slideoutSpeed;
			float fracJourney = distCovered/journeyLength;
			crashMenu_tallyGroupBG.transform.localPosition = Vector3.Lerp (posHidden, posRevealed, fracJourney);
			yield return null;
		}
		crashMenu_tallyGroupBG.transform.localPosition = posRevealed;
			crashMenu_tallyGroupBG.alpha = 0;
			crashMenu_tallyGroupFG.alpha =  1;

		// This stage's first step waits incrementDelay, unlike the distance stage.
		timer = Time.realtimeSinceStartup + incrementDelay;

		while (starStuffScore < starStuffCount)
		{
			if ( Input.GetMouseButtonDown(0) || Input.touches.Length > 0) {
				starStuffScore = starStuffCount;
			}
			if (timer < Time.realtimeSinceStartup)
			{
				starStuffScore += incrementValue;
				// Star stuff counts as a bare number, without the "+" and "m" used for distance.
				tallyScoreFG.text = starStuffScore.ToString();
				tallyScoreFG3D.text = starStuffScore.ToString(); 
				timer = Time.realtimeSinceStartup + incrementDelay;
			}
			yield return null;
		}


		// As with distance, the count may have passed starStuffCount, so the exact count is
		// restored.
		starStuffScore = starStuffCount;
		tallyScoreBG.text = starStuffCount.ToString();
		tallyScoreBG3D.text = starStuffCount.ToString(); 
		startTime = Time.realtimeSinceStartup;
		journeyLength = Vector3.Distance(posRevealed, posTallied);
		while (Vector3.Distance(crashMenu_tallyGroupFG.transform.localPosition, posTallied) > 0.1f)
		{
			float distCovered = (Time.realtimeSinceStartup - startTime) * slideoutSpeed;
			float fracJourney = distCovered/journeyLength;
			crashMenu_tallyGroupFG.transform.localPosition = Vector3.Lerp (posRevealed, posTallied, fracJourney);
			yield return null;
		}
		crashMenu_tallyGroupFG.transform.localPosition = posTallied;
		crashMenu_tallyGroupFG.alpha = 0;

		finalScore.gameObject.SetActive(false);
		finalScore3D.gameObject.SetActive(false); 

		highscoreLight.SetTrigger("HighscoreLightTrigger");

		// The second total adds star stuff to the distance, e.g. 123 + 40 = 163.
		finalScoreCount = (diveDistance + starStuffCount);

		crashMenu_tallyGroupBG.alpha = 0;
		crashMenu_tallyGroupFG.alpha = 0;

		timer = Time.realtimeSinceStartup + pauseBetweenScores;
		while (timer > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		finalScore.text = finalScoreCount.ToString();
		finalScore3D.text = finalScoreCount.ToString(); 
		finalScore.gameObject.SetActive(true);
		finalScore3D.gameObject.SetActive(true); 


		// The third stage shows the multiplier as text such as "x3". It has no count-up, only a
		// short real-time wait before the slide-out.
		ScoreTally_Reset("Average Speed", "x"+multiplier);
		startTime = Time.realtimeSinceStartup;
		journeyLength = Vector3.Distance(posHidden, posRevealed);
		while (Vector3.Distance(crashMenu_tallyGroupBG.transform.localPosition, posRevealed) > 0.1f)
		{
			float distCovered = (Time.realtimeSinceStartup - startTime) * slideoutSpeed;
			float fracJourney = distCovered/journeyLength;
			crashMenu_tallyGroupBG.transform.localPosition = Vector3.Lerp (posHidden, posRevealed, fracJourney);
			yield return null;
		}
		crashMenu_tallyGroupBG.transform.localPosition = posRevealed;
			crashMenu_tallyGroupBG.alpha = 0;
			crashMenu_tallyGroupFG.alpha =  1; 

		timer = Time.realtimeSinceStartup + incrementDelay;
		while (timer > Time.realtimeSinceStartup)
		{
			yield return null;
		}

		tallyScoreBG.text = starStuffCount.ToString();
		tallyScoreBG3D.text = starStuffCount.ToString(); 

		startTime = Time.realtimeSinceStartup;
		journeyLength = Vector3.Distance(posRevealed, posTallied);
		while (Vector3.Distance(crashMenu_tallyGroupFG.transform.localPosition, posTallied) > 0.1f)
		{
			float distCovered = (Time.realtimeSinceStartup - startTime) * slideoutSpeed;
			float fracJourney = distCovered/journeyLength;
			crashMenu_tallyGroupFG.transform.localPosition = Vector3.Lerp (posRevealed, posTallied, fracJourney);
			yield return null;
		}
		crashMenu_tallyGroupFG.transform.localPosition = posTallied;
		crashMenu_tallyGroupFG.alpha = 0;

		finalScore.gameObject.SetActive(false);
		finalScore3D.gameObject.SetActive(false); 

		highscoreLight.SetTrigger("HighscoreLightTrigger");

		// The final result multiplies the sum, e.g. (123 + 40) * 3 = 489.
		finalScoreCount = ((diveDistance + starStuffCount) * multiplier);

		// HighScore keeps the larger of the stored value (0 if absent) and this result, and is
		// written back either way.
		int highScore = PlayerPrefs.GetInt("HighScore", 0);
		if (finalScoreCount > highScore) {
			highScore = finalScoreCount;
		}
		PlayerPrefs.SetInt("HighScore", highScore);

		crashMenu_tallyGroupBG.alpha = 0;
		crashMenu_tallyGroupFG.alpha = 0;

		timer = Time.realtimeSinceStartup + pauseBetweenScores;
		while (timer > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		finalScore.text = finalScoreCount.ToString();
		finalScore3D.text = finalScoreCount.ToString (); 
		finalScore.gameObject.SetActive(true);
		finalScore3D.gameObject.SetActive(true); 

	}

	/// <summary>
	/// Prepares both tally groups for a new stage. The background becomes visible at posHidden,
	/// ready to slide in, and the foreground becomes invisible at posRevealed. All labels and score
	/// texts get the given name and starting text, and both icons get the star stuff sprite.
	/// </summary>
	void ScoreTally_Reset(string NewScoreName, string initialText = "+0")
	{
		crashMenu_tallyGroupBG.alpha = 1;
		crashMenu_tallyGroupFG.alpha = 0;
		crashMenu_tallyGroupBG.transform.localPosition = posHidden;
		crashMenu_tallyGroupFG.transform.localPosition = posRevealed;
		tallyTypeFG.text = NewScoreName;
		tallyTypeFG3D.text = NewScoreName;
		tallyTypeBG.text = NewScoreName;
		tallyTypeBG3D.text = NewScoreName;
		tallyScoreFG.text = initialText;
		tallyScoreFG3D.text = initialText;
		tallyScoreBG.text = initialText;
		tallyScoreBG3D.text = initialText;
		tallyIconBG.sprite = tallyIconStarStuff;
		tallyIconFG.sprite = tallyIconStarStuff;
	}

	void AddToBottomScore()
	{
		
	}
}
