/*
 * Stretches the sprite's Y scale to fill the main camera's view height in Awake and every frame.
 */
using UnityEngine;

public class CameraStretchYTrait : MonoBehaviour
{
    private SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        // Size 5 and a 2-unit sprite give scale 10/2 = 5.
        float cameraHeight = Camera.main.orthographicSize * 2f;
        transform.localScale = new Vector3(transform.localScale.x, cameraHeight / sr.sprite.bounds.size.y, 1f);
    }

    void Update()
    {
        float cameraHeight = Camera.main.orthographicSize * 2f;
        transform.localScale = new Vector3(transform.localScale.x, cameraHeight / sr.sprite.bounds.size.y, 1f);
    }
}
