using UnityEngine;
using System.Collections.Generic;

public class Player_MagneticField : MonoBehaviour
{
	#region Declarations
	private Player player;
	[SerializeField] private float magnetSpeed;
	
	/// <summary>
	/// This list that keeps track of every star stuff we magnetize
	/// </summary>
	private List<StarStuff> snaggedStarStuff;
	#endregion
	
	private void Awake(){
		player = UtilityManager.GetPlayer();
		snaggedStarStuff = new List<StarStuff>();
	}
	
	/// <summary>
	/// Only colliders carrying StarStuff are tracked, and each is tracked at most once.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D hit){
		StarStuff ss = hit.GetComponent<StarStuff>();
		if(ss && !snaggedStarStuff.Contains(ss)){
			snaggedStarStuff.Add(hit.GetComponent<StarStuff>());
		}
	}
	
	/// <summary>
	/// Moves each tracked item toward a point 6 units below the player wrapper. iTween.MoveUpdate
	/// is stepped per call, so the owner must call this every frame.
	/// </summary>
	public void UpdateMagneticField(){
		// for cleanup
		List <StarStuff> badList = new List<StarStuff>();
		
		// loop through all of our fishie friends and attract them towards us!
		foreach(StarStuff ss in snaggedStarStuff){
			if(ss.gameObject.activeInHierarchy){
				iTween.MoveUpdate(ss.gameObject,iTween.Hash("position",player.Wrapper.position +new Vector3(0,-6,0), "speed",magnetSpeed, "easingtype", iTween.EaseType.easeOutCirc));
			}else{
				// Inactive items are collected here and removed after the loop, because removing
				// from the list inside the foreach would throw.
				badList.Add(ss);
			}
		}
		// cleanup
		foreach(StarStuff ss in badList){
			snaggedStarStuff.Remove(ss);
		}
		badList.Clear();
	}
	
}
