/*
 * Drives a bucket-list screen. Button handlers swap pairs of goal objects, and Animator triggers
 * show and hide a primary list. The back button plays its sound before calling Back. Hiding the
 * list fires the outro trigger first and turns the object off only after a half-second real-time
 * wait.
 */
using UnityEngine;
using System.Collections;

public class BucketButtons : MonoBehaviour {

	public GameObject bigGoal1;
	public GameObject bigGoal2;

	public GameObject randomButton1;
	public GameObject randomButton2;
	public GameObject randomGoal1;
	public GameObject randomGoal2;

	public AudioSource buttonBackAudio;

	public GameObject primaryList;
	public Animator primaryListAnimation;

	public void Back () {
	}
	public void ButtonBackClick(){
		buttonBackAudio.Play();
		// Back is called by name after the clip's length, so renaming Back breaks this call
		// without a compile error.
		Invoke("Back", buttonBackAudio.clip.length);
	}

	public void PrimaryListIntro() {
		primaryList.gameObject.SetActive(true);
		primaryListAnimation.SetTrigger("PrimaryIntroTrigger");
	}

	public void PrimaryListOutroInvoke() {
		primaryList.gameObject.SetActive(false);
	}

	public void PrimaryListOutro() {
		primaryListAnimation.SetTrigger("PrimaryOutroTrigger");
		StartCoroutine(PrimaryListOutroDelayed());
	}

	IEnumerator PrimaryListOutroDelayed() {
		// Real time is used so the wait still ends when Time.timeScale is 0. The half second lets
		// the outro animation play before the list object is turned off.
		float timer = Time.realtimeSinceStartup + 0.5f;
		while (timer > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		PrimaryListOutroInvoke();
	}

	public void toggleBigGoal1() {
		bigGoal1.gameObject.SetActive(true);
		bigGoal2.gameObject.SetActive(false);
	}

	public void toggleBigGoal2() {
		bigGoal1.gameObject.SetActive(false);
		bigGoal2.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the first random button and shows the second, along with both random goals;
	/// toggleRandomGoal2 reverses all four.
	/// </summary>
	public void toggleRandomGoal1() {
		randomButton1.gameObject.SetActive(false);
		randomButton2.gameObject.SetActive(true);
		randomGoal1.gameObject.SetActive(true);
		randomGoal2.gameObject.SetActive(true);
	}

	public void toggleRandomGoal2() {
		randomButton1.gameObject.SetActive(true);
		randomButton2.gameObject.SetActive(false);
		randomGoal1.gameObject.SetActive(false);
		randomGoal2.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}

}
