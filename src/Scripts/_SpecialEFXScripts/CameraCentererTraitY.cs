/*
 * Each LateUpdate, after all Update calls, copies the main camera's Y onto this object, leaving X
 * and Z alone.
 */
using UnityEngine;

public class CameraCentererTraitY : MonoBehaviour
{
    private Camera cam;
    private Transform tr;
    private SpriteRenderer rend;

    void Start()
    {
        cam = Camera.main;
        tr = transform;
        rend = GetComponentInChildren<SpriteRenderer>();
    }

    void LateUpdate()
    {
        tr.position = new Vector3(tr.position.x, cam.transform.position.y, tr.position.z);
    }
}
