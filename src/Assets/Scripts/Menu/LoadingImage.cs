/*
 * At wake, picks a random loading picture and a random background, then positions and scales the
 * picture with the entries at the same index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingImage : MonoBehaviour {
	public Sprite [] loadingImages;
	public Sprite [] loadingImagesBG;

	public Vector3 [] loadingImageAdjust;
	public Vector3 [] loadingImageSizeAdjust;

	public Image loadingImage;
	public Image loadingImageBG;

	void Awake () {
		// Needs both images and non-empty, equal-length picture and position arrays; the scale
		// array is not checked and must be as long.
		if (loadingImage != null && loadingImageBG != null && loadingImages.Length > 0 && loadingImageAdjust.Length == loadingImages.Length && loadingImagesBG.Length > 0) {
			int rand = UtilityManager.rand.Next(0, loadingImages.Length);
			loadingImage.sprite = loadingImages[rand];
			loadingImage.transform.localPosition = loadingImageAdjust[rand];
			loadingImage.transform.parent.localScale = loadingImageSizeAdjust[rand];
			loadingImageBG.sprite = loadingImagesBG[UtilityManager.rand.Next(0, loadingImagesBG.Length)];
		}
	}
}
