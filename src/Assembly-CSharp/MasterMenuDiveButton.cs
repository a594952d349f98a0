/*
 * Starts a dive from the menu, but only when the main camera has a SurfaceButtons. It plays
 * triggerSound, fires the parent Animator's Slider trigger if there is one, then loads the endless
 * or normal dive depending on endlessMode.
 */
using UnityEngine;

public class MasterMenuDiveButton : MonoBehaviour {

	public bool endlessMode;
	public AudioClip triggerSound;

	public void TriggerMission()
	{
		SurfaceButtons Master = Camera.main.GetComponent<SurfaceButtons>();
		if(Master != null)
		{
			AudioHelper.CreatePlayAudioObject(triggerSound);
			Animator anim = GetComponentInParent<Animator>();
			if(anim != null)
			{
				anim.SetTrigger("Slider");
			}
			
			if(endlessMode)
			{
				Master.LoadEndlessDive();
			}
			else
			{
				Master.LoadDiveLevel();
			}
		}
	}
}
