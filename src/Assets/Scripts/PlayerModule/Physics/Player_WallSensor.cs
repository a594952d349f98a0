/*
 * Counts "Wall"-tagged colliders currently inside this trigger by transform instance ID.
 * WallDetected stays true until an exit has been seen for every enter. Remove drops one matching
 * entry per exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player_WallSensor : MonoBehaviour
{

	List <int>hits;
	
	public bool WallDetected{
		get{
			if(hits.Count > 0)
				return true;
			else
				return false;
		}
	}
	
	public void Start(){
		hits = new List<int>();
	}
	
	private void OnTriggerEnter2D(Collider2D hit){
		if(hit.tag == "Wall" )
			hits.Add(hit.transform.GetInstanceID());
	}
	
	private void OnTriggerExit2D(Collider2D hit){
		if(hit.tag == "Wall")
			hits.Remove(hit.transform.GetInstanceID());
	}
}
