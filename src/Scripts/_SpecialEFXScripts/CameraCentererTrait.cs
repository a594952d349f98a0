/*
 * Snaps this object's X to the main camera's X in LateUpdate, keeping its Y and Z.
 */
using UnityEngine;

public class CameraCentererTrait : MonoBehaviour 
{
    private Camera cam;
    private Transform tr;
    private SpriteRenderer rend;

	void Start () 
	{
        cam = Camera.main;
        tr = transform;
        rend = GetComponentInChildren<SpriteRenderer>();
	}
	
	void LateUpdate () 
	{
        if (rend != null)
        {
            // Recenters only once no camera renders the sprite, so visible jumps are avoided.
            if (!rend.isVisible)
            {
                tr.position = new Vector3(cam.transform.position.x, tr.position.y, tr.position.z);
            }
        }
        else
        {
            tr.position = new Vector3(cam.transform.position.x, tr.position.y, tr.position.z);
        }
	}
}
