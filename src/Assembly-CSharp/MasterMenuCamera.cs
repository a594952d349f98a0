using UnityEngine;
using System.Collections;

public class MasterMenuCamera : MonoBehaviour {

	// Where the camera stands for each menu, by SurfaceButtons.MenuType (NULL: the planet).
	public Vector3[] menuPositions;
	public float panTime = 0.5f;

	public IEnumerator PanCamera (SurfaceButtons.MenuType menu) {
		if ((int)menu >= menuPositions.Length) {
			yield break;
		}
		Vector3 start = transform.position;
		Vector3 target = menuPositions[(int)menu];
		for (float t = 0f; t < panTime; t += Time.deltaTime) {
			transform.position = Vector3.Lerp(start, target, t / panTime);
			yield return null;
		}
		transform.position = target;
	}
}
