/*
 * Drives the side walls and fades in front of the level. It swaps their sprite and visible parts
 * per biome, slides the walls after the player across the latest wall, and moves the fades with
 * the camera's orthographic size. Player brake, boost and idle events set the Animator speed. The
 * adjust sign reverses that speed in the crater biome and while the camera is flipped. Handlers
 * added in Start are removed in OnDestroy, since these static events would otherwise keep calling
 * a destroyed object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrontWall : MonoBehaviour {

	public Sprite Crag;
	public Sprite Spider;
	public Sprite Lava;
	public Sprite Sand;
	public Sprite Reef;
	public Sprite Deep;
	public Sprite Crater;
	public Sprite Space;
	public Sprite Station;
	public Image [] images;
	public GameObject wallLeft;
	public GameObject wallRight;
	public GameObject wallLeft2;
	public GameObject wallRight2;
	public GameObject fadeLeft;
	public GameObject fadeLeft2;
	public GameObject fadeRight;
	public GameObject fadeRight2;

	public GameObject texture;
	public GameObject clouds;

	public RectTransform wallRectLeft1;
	public RectTransform wallRectRight1;

	private BaseLevelManager level;

	private Player player;

	private float currentLerpVal;
	private float targetLerpVal;
	private float currentAnchorLerpVal;

	/// <summary>
	/// Sign applied to each event-driven animator speed: 1 plays forward, -1 backward.
	/// </summary>
	private int adjust = 1;

	private float lerpSpeed = 0.5f;

	// Use this for initialization
	void Start () {

		SetEffect(UtilityManager.GetLevel ().CurrentBiome);

		// Levels with a goal start stopped; OnStartAnimationFinished later sets idle speed.
		if (UtilityManager.GetLevel ().goal != null) {
			AdjustEffectsSpeed(0);
		}

		Canvas canvas = GetComponent<Canvas>();
		if (canvas != null)
			canvas.worldCamera = Camera.main;

		CavernEvent_BiomeShift.OnChangingBiomes += SetEffect;
		Player.OnBrake += OnPlayerBrake;
		Player.OnBoost += OnPlayerBoost;
		Player.OnSpeedResetEvent += OnPlayerIdle;
		StartAnimation.OnStartAnimationFinished += OnPlayerIdle;

		LevelCameraScript.OnCameraFlipEvent += OnGravityShift;
		level = UtilityManager.GetLevel ();
		player = UtilityManager.GetPlayer ();
	}

	void OnDestroy(){
		CavernEvent_BiomeShift.OnChangingBiomes -= SetEffect;
		Player.OnBrake -= OnPlayerBrake;
		Player.OnBoost -= OnPlayerBoost;
		Player.OnSpeedResetEvent -= OnPlayerIdle;
		StartAnimation.OnStartAnimationFinished -= OnPlayerIdle;
		LevelCameraScript.OnCameraFlipEvent -= OnGravityShift;
	}
	
	void LateUpdate () {
		// Player x as a fraction of the latest wall's width: left edge 0, centre 0.5, right edge
		// 1.
		targetLerpVal = normalize (player.Wrapper.position.x, level.layoutManager.LatestWall.GetLeftEdge2().x, level.layoutManager.LatestWall.GetRightEdge2().x);
		// Moves 0.5 per second, so a full side-to-side swing takes two seconds.
		currentLerpVal = Mathf.MoveTowards(currentLerpVal, targetLerpVal, lerpSpeed* Time.deltaTime);

		// Mirrored: at 0 left is -40 and right 20, at 0.5 both are -10, at 1 left 20 and right
		// -40. Mathf.Lerp clamps, holding the ends outside 0..1.
		wallRectLeft1.localPosition = new Vector3(Mathf.Lerp(-40, 20, currentLerpVal), 0, 0);
		wallRectRight1.localPosition = new Vector3(Mathf.Lerp(20, -40, currentLerpVal), 0, 0);


		float value = Camera.main.orthographicSize;
		// Size 10 maps to 0, 50 to 1, 30 to 0.5; the 150 per second step follows almost at once.
		targetLerpVal = normalize (value, 10, 50);
		currentAnchorLerpVal = Mathf.MoveTowards(currentAnchorLerpVal, targetLerpVal, 150 * Time.deltaTime);

		// Uses 1 minus the value, so size 10 puts the fades at -850/850 and size 50 at -450/450.
		fadeLeft.transform.localPosition = new Vector3(Mathf.Lerp(-450, -850, 1-currentAnchorLerpVal), 0,0);
		fadeRight.transform.localPosition = new Vector3(Mathf.Lerp(450, 850, 1-currentAnchorLerpVal), 0,0);


	}

	/// <summary>
	/// Not clamped: values outside min..max give results below 0 or above 1.
	/// </summary>
	private float normalize(float value, float min, float max){
		return (value - min) / (max - min);
	}


	/// <summary>
	/// Resets adjust to 1 first, so only Loki_Crater leaves it reversed; the new sign applies from
	/// the next speed event. Unlisted biomes keep the previous sprite, and Boss hides walls and
	/// fades without changing it. No case here turns walls or fades back on.
	/// </summary>
	private void SetEffect(Biome biome)
	{
		Sprite effectSprite = null;
		this.adjust = 1;

		switch (biome.biomeType) {
		default:
			
			break;
		case BiomeType.Centauri_Crag:
			texture.SetActive(true);
			clouds.SetActive(true);
			effectSprite = Crag;
			break;
		case BiomeType.Centauri_Lava:
			texture.SetActive(true);
			clouds.SetActive(true);
			effectSprite = Lava;
			break;
		case BiomeType.Centauri_Spider:
			texture.SetActive(true);
			clouds.SetActive(true);
			effectSprite =  Spider;
			break;
		case BiomeType.Calypso_Sand:
			texture.SetActive(true);
			clouds.SetActive(true);
			effectSprite = Sand;
			break;
		case BiomeType.Calypso_Reef:
			clouds.SetActive(true);
			texture.SetActive(true);
			effectSprite = Reef;
			break;
		case BiomeType.Calypso_Deep:
			clouds.SetActive(true);
			texture.SetActive(false);
			effectSprite =  Deep;
			break;
		case BiomeType.Loki_Crater:
			texture.SetActive(true);
			clouds.SetActive(true);
			adjust = -1;
			effectSprite =  Crater;
			break;
		case BiomeType.Loki_Space:
			texture.SetActive(false);
			clouds.SetActive(true);
			effectSprite = Space;
			break;
		case BiomeType.Loki_Station:
			texture.SetActive(true);
			clouds.SetActive(false);
			fadeRight.SetActive(false);
			fadeLeft.SetActive(false);
			fadeRight2.SetActive(false);
			fadeLeft2.SetActive(false);
			effectSprite = Station;
			break;
		case BiomeType.Boss:
			wallLeft.SetActive(false);
			wallRight.SetActive(false);
			wallLeft2.SetActive(false);
			wallRight2.SetActive(false);
			fadeRight.SetActive(false);
			fadeLeft.SetActive(false);
			fadeRight2.SetActive(false);
			fadeLeft2.SetActive(false);
			texture.SetActive(true);
			clouds.SetActive(true);
			break;
		}

		if (effectSprite != null) {
			for (int i = 0; i < images.Length; i++) {
				images [i].sprite = effectSprite;
			}
		}

	}

	private void OnPlayerIdle(){
		AdjustEffectsSpeed(1 * adjust);
	}
	
	private void OnPlayerBrake(){
		AdjustEffectsSpeed(0.25f * adjust);
	}
	
	private void OnPlayerBoost(){
		AdjustEffectsSpeed(1.5f * adjust);
	}


	/// <summary>
	/// Only a real sign change flips the current speed, so repeated events don't cancel out;
	/// boosting at 1.5 then flipping gives -1.5.
	/// </summary>
	void OnGravityShift(bool active){
		int lastAdjust = this.adjust;
		if (active) {
			adjust = - 1;
		} else {
			adjust = 1;
		}

		if (lastAdjust != this.adjust) {
			Animator animator = GetComponent<Animator>();
			animator.speed *= -1;
		}
	}

	private void AdjustEffectsSpeed(float spd){
		Animator animator = GetComponent<Animator>();
		animator.speed = spd;
	}


}
