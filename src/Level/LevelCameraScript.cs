/*
 * Keeps an orthographic camera on the player each LateUpdate, or on the latest wall's row x when
 * centerOnLanes is set. It adds a small drifting wobble and a vertical offset scaled by the user's
 * zoom setting, then applies the current orthographic size. Coroutines ease curCameraResize and
 * curYOffset toward targets chosen from fall speed, pursuer intensity, cavern-event overrides,
 * biome shifts or explicit calls. LateUpdate turns those fields into the shiftingYOffset and
 * shiftingCameraSize flags, which the coroutines read to avoid stacking. Event handlers wired in
 * Start and removed in OnDestroy drive screen shake, dust particle speeds, post-effect toggles and
 * a 180-degree flip that ramps time scale down and back up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCameraScript : MonoBehaviour {
	/// <summary>
	/// Only copied into curCameraZoomSpeed in Awake.
	/// </summary>
	[SerializeField]
	private float offsetIncrementor = .5f;
	
	/// <summary>
	/// Base easing rate for curYOffset in world units per second. TriggerCameraYSpeedOverride
	/// replaces the working copy curCameraYShiftSpeed, and TriggerCameraYSpeedReset restores it
	/// from here.
	/// </summary>
	[SerializeField]
	private float cameraYShiftSpeed = 12;
	[SerializeField]
	private float cameraYShiftSpeedResize = .01f;

	/// <summary>
	/// Unscaled orthographic sizes for fall speeds 1, 2 and 3. OnSpeedChange picks one into
	/// cameraTargetOffset, and the zoom coroutine multiplies it by cameraResizeValueAdj: speed 2
	/// with an adjustment of 1.2 targets 30 × 1.2 = 36.
	/// </summary>
	[SerializeField]
	private float cameraOffset1_default = 28;
	[SerializeField]
	private float cameraOffset2_default = 30;
	[SerializeField]
	private float cameraOffset3_default = 32;
	
	/// <summary>
	/// Last value passed to OnSpeedChange.
	/// </summary>
	private int fallSpeed = 1;
	private int pursuitOffsetMax = 15;
	
	/// <summary>
	/// Particle start speeds per fall-speed level; OnSpeedChange copies the matching trio onto the
	/// three dust systems.
	/// </summary>
	private float bigDustSpeed1 = 80;
	private float bigDustSpeed2 = 100;
	private float bigDustSpeed3 = 120;

	private float mediumDustSpeed1 = 100;
	private float mediumDustSpeed2 = 120;
	private float mediumDustSpeed3 = 140;

	private float smallDustSpeed1 = 120;
	private float smallDustSpeed2 = 140;
	private float smallDustSpeed3 = 160;
	
	public ParticleSystem bigDustParticles;
	public ParticleSystem mediumDustParticles;
	public ParticleSystem smallDustParticles;
	
	Player target;
	Transform tr;
	
	/// <summary>
	/// Unscaled zoom target for the current fall speed; TriggerZoomReset eases back to this value.
	/// </summary>
	float cameraTargetOffset;

	/// <summary>
	/// Set from the level-1 speeds in Awake and used by OnSpeedChange as the magnitude when it
	/// rescales particles already alive.
	/// </summary>
	float bigParticleSpeed;
	float mediumParticleSpeed;
	float smallParticleSpeed;

	[SerializeField]
	private SpriteRenderer biomeShiftObj;

	[SerializeField]
	TargetY curY; //turns camera to corresponding y value

	/// <summary>
	/// Each LateUpdate, these follow the camera's y while keeping their own x, and their z is
	/// forced to 0.
	/// </summary>
	public Transform spaceLeft;
	public Transform spaceRight;
	
	/// <summary>
	/// Fetched from this object in Awake, then enabled or disabled together in Start and in
	/// SetScreenFX.
	/// </summary>
	[HideInInspector]
	public CC_AnalogTV colorful_analogTV;
	[HideInInspector]
	public CC_BrightnessContrastGamma colorful_brightness;
	[HideInInspector]
	public CC_Blend colorful_blend;
	[HideInInspector]
	public CC_PhotoFilter colorful_photofilter; 
	[HideInInspector]
	public CC_FastVignette colorful_vignette;

	/// <summary>
	/// Named vertical placements of the player on screen. CurScreenY maps each one to a viewport
	/// fraction, mirrored while the camera is flipped.
	/// </summary>
	public enum TargetY
	{
		Top,
		MidTop,
		Mid,
		MidLow,
		Low
	}

	bool centerOnTarget = false;
	/// <summary>
	/// When true, LateUpdate takes x from the latest wall's RowXPos instead of from the player.
	/// </summary>
	public bool centerOnLanes = false;
	public bool overrideBehavior = false;

	public float curCameraYShiftSpeed;



	[Header("Music Shit")]
	public bool loopMusic = false;
	public float musicLoopStart = 0;
	public float musicLoopStop = 0;

	float curCameraZoomSpeed;

	/// <summary>
	/// Set in Start for the Loki_Space biome. It makes every non-transition zoom target
	/// cameraResizeValue, whatever the speed or pursuers.
	/// </summary>
	public bool spaceBiomeSize = false;
	public float cameraResizeValue;
	/// <summary>
	/// Zoom scaling read from SettingButtons in Awake. It multiplies every zoom target and the
	/// vertical offset LateUpdate applies, so the framing scales with the chosen zoom.
	/// </summary>
	public float cameraResizeValueAdj = 1f;

	/// <summary>
	/// curYOffset as of the previous LateUpdate; a difference means an offset shift is still
	/// moving.
	/// </summary>
	private float cachedYOffsetVal;
	
	/// <summary>
	/// Accumulated wobble added to the follow position; it is frozen while time is paused or a
	/// cutscene runs.
	/// </summary>
	private float xWobbleOffset = 0;
	private float yWobbleOffset = 0;


	private bool goingLeft; //dominant axis left or right? toggled by wobble code
	/// <summary>
	/// Direction of the vertical wobble; flipped in LateUpdate at the y extents.
	/// </summary>
	private bool goingUp;



	private Vector3 vel = Vector3.zero;
	private float smoothVal = 0.1f;

	/// <summary>
	/// True while a ScreenShake coroutine runs. New shake requests are ignored, and LateUpdate
	/// keeps the shake's own frame-to-frame movement instead of overwriting it.
	/// </summary>
	private bool screenShakeActive = false;

	/// <summary>
	/// Camera position from the previous shaken frame, used to take the per-frame shake
	/// displacement.
	/// </summary>
	private Vector3 cachedPos;

	/// <summary>
	/// Signed wobble rate; its sign flips whenever the camera passes xExtent to either side of the
	/// target.
	/// </summary>
	[SerializeField]
	private float speedX = 0.25f;
	[SerializeField]
	private float xExtent = .5f;

	[SerializeField]
	private float speedY= 0.25f;
	[SerializeField]
	private float yExtent= 1f;
	
	void Awake ()
	{
		// Caps rendering at 120 frames per second for the whole application.
		Application.targetFrameRate = 120;

		// The first camera to wake becomes the static instance. Later ones don't replace it, and
		// the static helpers and SetScreenShake use it.
		if(instance == null)
			instance = this;

		screenShakeActive = false;
		
		fallSpeed = 1;
		cameraResizeValue = 50;
		tr = transform;
		cameraTargetOffset = cameraOffset1_default;
		
		cameraResizeValueAdj = SettingButtons.GetCameraZoomScaling();
		// The starting size is the speed-1 size scaled by the user setting, for example 28 × 1.0 =
		// 28, so the first frame doesn't snap.
		curCameraResize = cameraTargetOffset * cameraResizeValueAdj;
		
		
		bigParticleSpeed = bigDustSpeed1;
		mediumParticleSpeed = mediumDustSpeed1;
		smallParticleSpeed = smallDustSpeed1;
		
		curCameraYShiftSpeed = cameraYShiftSpeed;
		curCameraZoomSpeed = offsetIncrementor;

		// Sorts transparent sprites by distance along the camera's view direction, which suits an
		// orthographic 2D view.
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		
		//Screen FX
		colorful_analogTV = GetComponent<CC_AnalogTV>();
		colorful_brightness = GetComponent<CC_BrightnessContrastGamma>();
		colorful_blend = GetComponent<CC_Blend>();
		colorful_photofilter = GetComponent<CC_PhotoFilter>();
		colorful_vignette = GetComponent<CC_FastVignette>();
	}

	void Start()
	{
		// Shake handlers are added only if shake is enabled at this moment. OnDestroy checks the
		// same setting, and SetScreenShake adds or removes them if the setting changes later.
		Player.OnAccelerationChange += OnSpeedChange;
		Player.OnTimeSlowdown += SlowParticleTime;
		Player.OnTimeReset += ResetParticleTime;
		if(GetScreenShake()) {
			Player.OnDamaged += TriggerScreenShake;
			Player.OnAttackHit += TriggerScreenShake;
			Player.OnStatusChange += TriggerScreenShake;
			CavernBossGenerator.OnScreenShakeHit += TriggerBigScreenShake;
		}
		CavernEvent.OnEventStarted += TriggerZoomResizeStart;
		CavernEvent.OnEventFinished += TriggerZoomResizeEnd;
		
		SettingButtons.OnVFXSettingsChanged += SetScreenFX;
		
		// target must be assigned before TriggerZoomReset and TriggerYOffsetReset run below,
		// because both read target.Pursuers.
		target = UtilityManager.GetPlayer();
		
		// In the space biome, the size jumps straight to cameraResizeValue (50) rather than easing
		// there.
		if(UtilityManager.GetLevel().CurrentBiome.biomeType == BiomeType.Loki_Space)
		{
			spaceBiomeSize = true;
			curCameraResize = cameraResizeValue * cameraResizeValueAdj;
			camera.orthographicSize = cameraResizeValue;
		}

		// Starting both resets here picks the first zoom and TargetY from the pursuers present at
		// spawn.
		TriggerZoomReset();
		TriggerYOffsetReset();
		// Starts on the middle lane: totalLanes 4 gives lanes 5 and lane 5 / 2 = 2 (integer
		// division), clamped to 1..lanes. z stays at -10 so the camera sits in front of the 2D
		// scene.
		int lanes = UtilityManager.GetLevel().totalLanes + 1;
		transform.position = new Vector3(BaseLevelManager.CalculatedLane(Mathf.Clamp(lanes / 2, 1, lanes)), CurYOffset, -10);

		
		//Screen FX
		if(SettingButtons.VFXEnabled){
			colorful_analogTV.enabled = true;
			colorful_brightness.enabled = true;
			colorful_blend.enabled = true;
			colorful_photofilter.enabled = true;
			colorful_vignette.enabled = true;
		}else{
			colorful_analogTV.enabled = false;
			colorful_brightness.enabled = false;
			colorful_blend.enabled = false;
			colorful_photofilter.enabled = false;
			colorful_vignette.enabled = false;
		}
	}
	
	/// <summary>
	/// The events are static, so without these removals a destroyed camera would stay subscribed
	/// and keep receiving calls.
	/// </summary>
	void OnDestroy()
	{
		Player.OnAccelerationChange -= OnSpeedChange;
		Player.OnTimeSlowdown -= SlowParticleTime;
		Player.OnTimeReset -= ResetParticleTime;
		if(GetScreenShake()) {
			Player.OnDamaged -= TriggerScreenShake;
			Player.OnAttackHit -= TriggerScreenShake;
			Player.OnStatusChange -= TriggerScreenShake;
			CavernBossGenerator.OnScreenShakeHit -= TriggerBigScreenShake;
		}
		CavernEvent.OnEventStarted -= TriggerZoomResizeStart;
		CavernEvent.OnEventFinished -= TriggerZoomResizeEnd;
		SettingButtons.OnVFXSettingsChanged -= SetScreenFX;
	}
	
	/// <summary>
	/// Runs after Update, so the player has already moved this frame when the camera follows.
	/// </summary>
	void LateUpdate ()
	{
		Vector3 newPos = Vector3.zero;
		
		// While paused or in a cutscene, the camera only snaps to the target plus its frozen
		// wobble and offset, then returns. The wobble, shift flags, space sprites and orthographic
		// size are not updated until play resumes.
		if (Time.timeScale <= 0 || UtilityManager.cutsceneActive){

			Vector3 targetPos = target.transform.position;

			if(centerOnLanes) {
				targetPos.x =  UtilityManager.GetLevel().layoutManager.LatestWall.RowXPos;
			}
			
			// The offset is scaled by the zoom setting: curYOffset -10 with an adjustment of 1.2
			// puts the camera 12 units below the target.
			newPos = new Vector3 (targetPos.x + xWobbleOffset, targetPos.y + yWobbleOffset + (CurYOffset*cameraResizeValueAdj), tr.localPosition.z);
		
			tr.position = newPos;
			return;
		}else{

			Vector3 targetPos = target.transform.position;

			if(centerOnLanes) {
				targetPos.x =  UtilityManager.GetLevel().layoutManager.LatestWall.RowXPos;
			}

			// Horizontal wobble reverses once the camera passes target x ± xExtent. With speedX
			// 0.25 and xExtent 0.5, the offset grows 0.25 units per second until the camera is
			// more than 0.5 right of the target, then shrinks.
			if((goingLeft == false && tr.position.x > (targetPos.x + xExtent)))
			{
				goingLeft = !goingLeft;
				speedX *= -1f; 
			}else if((goingLeft == true && tr.position.x < (targetPos.x - xExtent))){
				goingLeft = !goingLeft;
				speedX *= -1f; 
			}
			
			xWobbleOffset += speedX * Time.smoothDeltaTime;


			
			// Vertical wobble rises while goingUp until it exceeds yExtent, then falls until it
			// drops below -xExtent, then rises again.
			if(goingUp == true)
			{
				//Check to see if we are above the maximum extent
				if(yWobbleOffset > yExtent)
				{    
					goingUp = false;
				}else{
					yWobbleOffset += speedY * Time.smoothDeltaTime; 
				}
			}else{
				if(yWobbleOffset < -xExtent)
				{
					goingUp = true;
				}else{
					yWobbleOffset -= speedY * Time.smoothDeltaTime;
				}
			} 
			
			
			if(!screenShakeActive) {
				newPos = new Vector3 (targetPos.x + xWobbleOffset, targetPos.y + yWobbleOffset + (CurYOffset*cameraResizeValueAdj), tr.localPosition.z);
			}else{
				// cachedPos holds last frame's shaken position. Adding the difference to this
				// frame's position keeps iTween's ShakePosition displacement on top of the follow
				// movement instead of erasing it.
				Vector3 oldPos = cachedPos;
				cachedPos = this.transform.position;
				Vector3 deltaPos = cachedPos - oldPos;
				newPos = new Vector3(targetPos.x + deltaPos.x + xWobbleOffset, targetPos.y + deltaPos.y + yWobbleOffset + (CurYOffset*cameraResizeValueAdj), tr.localPosition.z);
			}
			
			tr.position = newPos;
		}
		
		
		
		// These flags are read by the zoom and offset coroutines as they wait at the end of the
		// frame. They compare the offset with last frame and the current size with the requested
		// one.
		shiftingYOffset = cachedYOffsetVal != curYOffset;

		shiftingCameraSize = !(camera.orthographicSize == curCameraResize);

		cachedYOffsetVal = curYOffset;


		if(spaceLeft != null) {
			spaceLeft.position = new Vector3(spaceLeft.position.x, transform.position.y, 0);
		}
		
		if(spaceRight != null) {
			spaceRight.position = new Vector3(spaceRight.position.x, transform.position.y, 0);
		}
		
		// Size is applied only here; the coroutines write curCameraResize, so orthographicSize
		// trails the request by one LateUpdate.
		camera.orthographicSize = curCameraResize;
	}
	
	/// <summary>
	/// Saves the choice to PlayerPrefs, then adds or removes the live instance's shake handlers so
	/// the change applies without reloading.
	/// </summary>
	public static void SetScreenShake(bool active)
	{
		PlayerPrefs.SetInt("CamerSettings_CameraShakeEnabled", active ? 1 : 0);
		PlayerPrefs.Save();
		
		if(instance != null)
		{
			instance.SetScreenShakeListeners(active);
		}
	}
	
	private void SetScreenShakeListeners(bool active)
	{
		if(active) 
		{
			Player.OnDamaged += TriggerScreenShake;
			Player.OnAttackHit += TriggerScreenShake;
			Player.OnStatusChange += TriggerScreenShake;
			CavernBossGenerator.OnScreenShakeHit += TriggerBigScreenShake;
		
		}else{
			Player.OnDamaged -= TriggerScreenShake;
			Player.OnAttackHit -= TriggerScreenShake;
			Player.OnStatusChange -= TriggerScreenShake;
			CavernBossGenerator.OnScreenShakeHit -= TriggerBigScreenShake;
		}
	}
	
	/// <summary>
	/// Shake is available only on macOS, Linux and Windows players and editors; every other
	/// platform returns false. On those desktops, an unsaved preference counts as enabled (default
	/// 1).
	/// </summary>
	public static bool GetScreenShake() 
	{
		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.LinuxPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			int sShake = PlayerPrefs.GetInt("CamerSettings_CameraShakeEnabled", 1);
			if(sShake == 0)	return false;
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// These overloads exist to match the event signatures; every argument is ignored and the
	/// default shake starts.
	/// </summary>
	public void TriggerScreenShake(Collision2D hit, DamagingTrait.DamageDirection dir = 0)
	{
		StartCoroutine(ScreenShake());
	}
	
	public void TriggerScreenShake(Transform tr)
	{
		StartCoroutine(ScreenShake());
	}
	
	public void TriggerScreenShake(StunType type)
	{
		StartCoroutine(ScreenShake());
	}
	
	public void TriggerScreenShake()
	{
		StartCoroutine(ScreenShake());
	}
	
	/// <summary>
	/// Twice the default amplitude (0.8 vs 0.4) and twice the length (0.5 s vs 0.25 s).
	/// </summary>
	public void TriggerBigScreenShake() {
		StartCoroutine(ScreenShake(.8f, .5f));
	}
	
	private void SetScreenFX(bool active) {
		
		// Unity's bool conversion skips any effect component missing from this object.
		if(colorful_analogTV) {
			colorful_analogTV.enabled = active;
		}
		
		if(colorful_brightness) {
			colorful_brightness.enabled = active;
		}

		if(colorful_blend) {
			colorful_blend.enabled = active;
		}
		
		if(colorful_photofilter) {
			colorful_photofilter.enabled = active;
		}
		
		if(colorful_vignette) {
			colorful_vignette.enabled = active;
		}
	}

	System.Collections.IEnumerator ScreenShake(float _shakeVal = .4f, float _duration = .25f)
	{
		Debug.LogWarning("SHAKE");
		// Overlapping shakes are dropped, not queued or strengthened.
		if(screenShakeActive == true) {
			yield break;
		}

		screenShakeActive = true;

		// Seeds the delta that LateUpdate takes on the first shaken frame.
		cachedPos = this.transform.position;

		iTween.ShakePosition(this.gameObject, new Vector3(_shakeVal, _shakeVal, 0f), _duration);

		// Time.time is scaled, so under slowed time the flag stays set longer in real time.
		float timer = Time.time + _duration;

		while(timer > Time.time) {
			yield return null;
		}


		screenShakeActive = false;
	}


	/// <summary>
	/// Only the parts the event asks for are overridden. A camera-position override also sets
	/// overrideYOffset, which blocks pursuer-driven TargetY changes until TriggerZoomResizeEnd.
	/// </summary>
	public void TriggerZoomResizeStart(CavernEvent _event) {

		
		if (_event.OverrideCameraSize) {
			TriggerCameraZoomOverride(_event.OverrideCameraSizeValue);
			zoomResizeOverride = true;
		}
		if (_event.OverrideCameraPosition) {
			TriggerYOffsetOverride(_event.OverrideCameraPositionValue);
			yPositionOverride = true;
			yPositionOverrideVal = _event.OverrideCameraPositionValue;
			overrideYOffset = true;
		}

	}

	/// <summary>
	/// Clears every event override before resetting, so both resets pick targets from pursuers and
	/// speed again.
	/// </summary>
	public void TriggerZoomResizeEnd(CavernEvent _event) {
		zoomResizeOverride = false;
		yPositionOverride = false;
		overrideYOffset = false;

		TriggerYOffsetReset(); 
		TriggerZoomReset();
	}

	/// <summary>
	/// Makes non-biome zoom coroutines exit at their first check while an event owns the zoom.
	/// </summary>
	private bool zoomResizeOverride;
	private bool shiftingCameraSize = false;
	private float curCameraResize = 0f;
	private float resizeTarget = 0f;
	/// <summary>
	/// Raised by the biome transition; the regular zoom loop checks it each frame and stops, so
	/// only the transition drives the size.
	/// </summary>
	private bool masterZoomOverride = false;

	public bool ShiftingCameraSize
	{
		get {
			return shiftingCameraSize;
		}
	}

	//___________________
	//SCREEN ZOOM - Base Height

	//Triggers screen adjustment param for when the scrn changes speed intensity
	//Triggers until finished
	public static event CameraZoomEvent OnCameraZoomEvent;
	/// <summary>
	/// Subscribers receive the unscaled size a zoom is heading to.
	/// </summary>
	public delegate void CameraZoomEvent(float newVal);
	public void TriggerCameraZoomOverride(float size, float _speed = 15)
	{
		// StartCoroutine runs the coroutine up to its first yield right away, so its
		// zoomResizeOverride check happens before the flag is set on the next line. Later regular
		// zooms are then blocked.
		StartCoroutine(_TriggerCameraZoomOverride(size, 12f, true));
		zoomResizeOverride = true;
	}
	
	public void TriggerCameraZoomOverride_BiomeShift(float size, float _speed = 15)
	{
		// The transition coroutine ignores the space biome and pursuers and takes the given size.
		StartCoroutine(_TriggerCameraZoomOverride_Transition(size, _speed, true, true));
		zoomResizeOverride = true;
	}
	
	public void TriggerZoomReset()
	{
		// Runs before zoomResizeOverride is cleared, so while an event override is active this
		// particular reset exits at its guard.
		StartCoroutine(_TriggerCameraZoomOverride(cameraTargetOffset, 12f, true));
		zoomResizeOverride = false;
		yPositionOverride = false;
	}
	
	/// <summary>
	/// Picks a size target, announces it, then eases curCameraResize toward it each frame.
	/// Meanwhile it keeps the player's vertical offset in step, because resizing changes what
	/// viewport fractions mean in world units.
	/// </summary>
	private System.Collections.IEnumerator _TriggerCameraZoomOverride(float size, float _speed = 12, bool overridePrevious = false, bool biomeShiftVersion = false)
	{
		if (!biomeShiftVersion)
		{
			if (shiftingCameraSize && !overridePrevious)
				yield break; //if we're already shifting camera elsewhere, quit
			if (zoomResizeOverride)
				yield break;
		}
		
		resizeTarget = size;
		
		// Target order: the space biome size first, then the strongest pursuer (High 50, Medium
		// 45, any other 40), then the requested size. One Medium and one Low pursuer give 45.
		if(spaceBiomeSize)
		{
			resizeTarget = cameraResizeValue;
		}
		else if (target.Pursuers.Count > 0)
		{
			float pursuerResizeOverrideVal = this.camera.orthographicSize;
			
			if (target.Pursuers.Exists(x => x.intensity == Player.PlayerPursuitFactor.PursuitIntensity.High))
				pursuerResizeOverrideVal = 50;
			else if (target.Pursuers.Exists(x => x.intensity == Player.PlayerPursuitFactor.PursuitIntensity.Medium))
				pursuerResizeOverrideVal = 45;
			else
				pursuerResizeOverrideVal = 40;

			resizeTarget = pursuerResizeOverrideVal;
		}
		else
		{
			resizeTarget = size;
		}
		
		
		// If a resize is already running, this call only swaps resizeTarget. The running loop
		// reads resizeTarget every frame, so it is redirected rather than doubled.
		if(!biomeShiftVersion && shiftingCameraSize && overridePrevious) {
			yield break;
		}
		
		if(OnCameraZoomEvent != null)
			OnCameraZoomEvent(resizeTarget);
		
		Player plyr = UtilityManager.GetPlayer();
		
		// Ends only on an exact match, which MoveTowards reaches. Growing from 28 to 30 at speed
		// 12 takes about 0.17 s.
		while (camera.orthographicSize != resizeTarget * cameraResizeValueAdj && !masterZoomOverride)
		{

			curCameraResize = Mathf.MoveTowards(camera.orthographicSize, resizeTarget * cameraResizeValueAdj, _speed * Time.deltaTime);
			
			// While no offset shift is running, a player above 95% of the viewport height starts a
			// Top re-centre. Otherwise curYOffset eases toward the last target at 16 units per
			// second.
			if (!shiftingYOffset)
			{
				if (Camera.main.WorldToViewportPoint(plyr.Wrapper.position).y > .95f)
				{	
					StartCoroutine(_TriggerYOffsetOverride(true, LevelCameraScript.TargetY.Top)); 
				}
				else
				{ 
					curYOffset = Mathf.MoveTowards(curYOffset, tarYOffset, _yOffsetAdjustRate * Time.deltaTime);
				}
			}
			
			// Resumes after the frame renders, once LateUpdate has applied the size this loop
			// compares against.
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	/// <summary>
	/// Unlike the regular zoom, it has no guards and no pursuer or space-biome targets. It holds
	/// masterZoomOverride for its whole run and clears it only once the exact size is reached.
	/// </summary>
	private System.Collections.IEnumerator _TriggerCameraZoomOverride_Transition(float size, float _speed = 12, bool overridePrevious = false, bool biomeShiftVersion = false) {
		
		resizeTarget = size;
		
		if(OnCameraZoomEvent != null)
			OnCameraZoomEvent(resizeTarget);
		
		masterZoomOverride = true;
		
		Player plyr = UtilityManager.GetPlayer();

		while (camera.orthographicSize != resizeTarget * cameraResizeValueAdj)
		{

			curCameraResize = Mathf.MoveTowards(camera.orthographicSize, resizeTarget * cameraResizeValueAdj, _speed * Time.deltaTime);
			
			if (!shiftingYOffset)
			{
				if (Camera.main.WorldToViewportPoint(plyr.Wrapper.position).y > .95f)
				{	
					StartCoroutine(_TriggerYOffsetOverride(true , LevelCameraScript.TargetY.Top));
				}
				else
				{ 
					curYOffset = Mathf.MoveTowards(curYOffset, tarYOffset, _yOffsetAdjustRate * Time.deltaTime);
				}
			}
			
			yield return new WaitForEndOfFrame();
		}	
		
		masterZoomOverride = false;
		
	}
	

	//___________________
	//SCREEN Y POSITION	- Base Height

	public float CurYOffset {
		get {
			return curYOffset;
		}
	}

	public bool yPosOverride = false;
	public float yPosOverrideVal = -10;

	/// <summary>
	/// Puts the offset under manual control: yPosOverride makes every enum-driven offset coroutine
	/// exit, and _ManualYOverride eases toward the given world offset.
	/// </summary>
	public void TriggerYOffsetOverride(float tarY)
	{
		StopCoroutine(_TriggerYOffsetOverride());
		yPosOverride = true;
		yPosOverrideVal = tarY;
		overrideYOffset = true;
		StartCoroutine(_ManualYOverride());
	}
	private System.Collections.IEnumerator _ManualYOverride()
	{
		// Runs as long as yPosOverride stays true, moving at curCameraYShiftSpeed per second.
		while(yPosOverride == true)
		{
			curYOffset = Mathf.MoveTowards(curYOffset, yPosOverrideVal, curCameraYShiftSpeed * Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// Objects holding a TargetY override. TriggerYOffsetReset clears yPositionOverride only after
	/// the last of them is removed.
	/// </summary>
	List<GameObject> yOverriders = new List<GameObject>();

	/// <summary>
	/// True while an event or an explicit call owns the TargetY. It makes
	/// TriggerYOffsetReset_Pursuers a no-op, and the shift loop then recomputes from its own
	/// requested TargetY.
	/// </summary>
	bool overrideYOffset = false;
	/// <summary>
	/// World-space offset the shift loops move curYOffset toward.
	/// </summary>
	float tarYOffset = 0f;
	TargetY _enumTarYVal;

	

	bool shiftingYOffset = false;

	/// <summary>
	/// Added, scaled by cameraResizeValueAdj, to the player's y to place the camera.
	/// </summary>
	public float curYOffset = -10f;
	float _yOffsetAdjustRate = 16f;

	/// <summary>
	/// Records the override so CurY and the resets honour it, then forces a shift that retargets
	/// any one already running.
	/// </summary>
	public void TriggerYOffset(TargetY tarY, GameObject overrider = null) {
		yPositionOverride = true;
		yPositionOverrideVal = tarY;
		StartCoroutine(_TriggerYOffsetOverride(true, tarY, false, -30f, overrider, true));
	}

	public void TriggerYOffsetOverride(TargetY tarY, GameObject overrider = null)
	{
		TriggerYOffset(tarY, overrider);
		overrideYOffset = true;

	}

	public void TriggerYOffsetReset(GameObject overrider = null)
	{
		// Removing one holder leaves the override in place while others remain.
		if (overrider != null)
			yOverriders.Remove(overrider);

		if (yOverriders.Count == 0)
			yPositionOverride = false;

		overrideYOffset = false;

		// Priority: a held override value, then pursuers (High gives MidLow, Medium gives Mid, any
		// other MidTop), otherwise Top. The curY field is only the starting value and is always
		// replaced.
		TargetY target = this.curY;
		if (yPositionOverride)
		{
			target = yPositionOverrideVal;
		}
		else if (this.target.Pursuers.Count > 0)
		{
			if (this.target.Pursuers.Exists(x => x.intensity == Player.PlayerPursuitFactor.PursuitIntensity.High))
			{
				target = LevelCameraScript.TargetY.MidLow;
			}
			else if (this.target.Pursuers.Exists(x => x.intensity == Player.PlayerPursuitFactor.PursuitIntensity.Medium))
			{
				target = LevelCameraScript.TargetY.Mid;
			}
			else
			{
				target = LevelCameraScript.TargetY.MidTop;
			}
		}
		else
		{
			target = LevelCameraScript.TargetY.Top;
		}

		StartCoroutine(_TriggerYOffsetOverride(true, target, false, -30f));
	}
	public void TriggerYOffsetReset_Pursuers()
	{
		// Skips while an event or explicit override owns the offset, so pursuer changes can't pull
		// the camera away from it.
		if (overrideYOffset)
			return;

		if (yOverriders.Count == 0)
			yPositionOverride = false;

		TargetY target = this.curY;
		if (yPositionOverride)
		{
			target = yPositionOverrideVal;
		}
		else if (this.target.Pursuers.Count > 0)
		{
			if (this.target.Pursuers.Exists(x => x.intensity == Player.PlayerPursuitFactor.PursuitIntensity.High))
			{
				target = LevelCameraScript.TargetY.MidLow;
			}
			else if (this.target.Pursuers.Exists(x => x.intensity == Player.PlayerPursuitFactor.PursuitIntensity.Medium))
			{
				target = LevelCameraScript.TargetY.Mid;
			}
			else
			{
				target = LevelCameraScript.TargetY.MidTop;
			}
		}
		else
		{
			target = LevelCameraScript.TargetY.Top;
		}

		// Compares with the stored curY field, not the override-aware CurY, and starts no shift
		// when they match.
		if (target == curY)
			return;

		StartCoroutine(_TriggerYOffsetOverride(true, target, false, -30f));
	}

	public bool ShiftingYOffset
	{
		get {
			return shiftingYOffset;
		}
	}

	bool yPositionOverride = false;
	TargetY yPositionOverrideVal;

	private System.Collections.IEnumerator _TriggerYOffsetOverride(bool enumVariant = false, TargetY tarY = TargetY.Top, bool floatVariant = false, float tarYF = -30, GameObject overrider = null, bool overridePrevious = false)
	{
		// A manual float override wins over every enum-driven shift.
		if (this.yPosOverride == true) //if we're already overriten, leave
			yield break;

		if(shiftingYOffset == true && overridePrevious == false)
			yield break;

		if (overrider != null)
			yOverriders.Add(overrider);

		if(enumVariant) {
			
			_enumTarYVal = tarY;
			// Offset = camera y minus the world y of the wanted viewport fraction. With the camera
			// at y 0 and viewport 0.8 mapping to world 12, the target is -12. At adjustment 1 that
			// places the player at 80% of screen height.
			tarYOffset = this.tr.position.y - CurScreenY_Offset(_enumTarYVal);
		}
		else if(floatVariant) {
			tarYOffset = tarYF;
		}

		// If a shift is already running, only tarYOffset is updated; the running loop picks up the
		// new value.
		if(overridePrevious == true && shiftingYOffset == true)
		{
			yield break;
		}

		Player plyr = UtilityManager.GetPlayer();
		

		// Keeps running while the camera size changes even after the offset is reached, because
		// resizing moves the world position of each viewport fraction.
		while(curYOffset != tarYOffset || shiftingCameraSize == true)
		{
			if(yPosOverride == true) yield break;

			// Recomputes the target each frame, from the passed TargetY under an override or
			// otherwise from the last stored one.
			if(enumVariant || Camera.main.WorldToViewportPoint(plyr.Wrapper.position).y > .95f) {
				
				if(overrideYOffset)
				{
					tarYOffset = this.tr.position.y - CurScreenY_Offset(tarY);
					
				}
				else
				{

					tarYOffset = this.tr.position.y - CurScreenY_Offset(_enumTarYVal);
				}
			}
			
			
			
			
			curYOffset = Mathf.MoveTowards(curYOffset, tarYOffset, curCameraYShiftSpeed * Time.deltaTime);
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void TriggerCameraYSpeedOverride(float spd)
	{
		curCameraYShiftSpeed = spd;
	}
	
	public void TriggerCameraYSpeedReset()
	{
		curCameraYShiftSpeed = cameraYShiftSpeed;
	}


	//When speed value changes, we adjust the screen's zoom paramaters
	void OnSpeedChange(int val)
	{
		// Levels 1 to 3 choose matching sizes and dust speeds; any other value uses the level-1
		// size with the level-3 speeds.
		this.fallSpeed = val;
		
		if(val == 1)
		{	
			
			cameraTargetOffset = cameraOffset1_default;
			
			bigDustParticles.startSpeed = bigDustSpeed1;
			mediumDustParticles.startSpeed = mediumDustSpeed1;
			smallDustParticles.startSpeed = smallDustSpeed1;

		}else if(val == 2)
		{
			
			cameraTargetOffset = cameraOffset2_default;

			bigDustParticles.startSpeed = bigDustSpeed2;
			mediumDustParticles.startSpeed = mediumDustSpeed2;
			smallDustParticles.startSpeed = smallDustSpeed2;

		}else if(val == 3)
		{
			
			cameraTargetOffset = cameraOffset3_default;

			bigDustParticles.startSpeed = bigDustSpeed3;
			mediumDustParticles.startSpeed = mediumDustSpeed3;
			smallDustParticles.startSpeed = smallDustSpeed3;
		}else
		{
			
			cameraTargetOffset = cameraOffset1_default;

			bigDustParticles.startSpeed = bigDustSpeed3;
			mediumDustParticles.startSpeed = mediumDustSpeed3;
			smallDustParticles.startSpeed = smallDustSpeed3;
		}
		
		
		// Uses the default guards, so this zoom is skipped while another resize runs or an event
		// holds zoomResizeOverride.
		StartCoroutine(_TriggerCameraZoomOverride(cameraTargetOffset));
		
		TriggerYOffsetReset_Pursuers();
		
		
		// Particles already alive keep their direction but have their speed magnitude reset. A
		// particle with zero velocity stays still, since normalizing a zero vector gives zero.
		int cachedParticleCount = bigDustParticles.particleCount;
        var cachedParticles = new ParticleSystem.Particle[cachedParticleCount];
        bigDustParticles.GetParticles(cachedParticles);

        for (int i = 0; i < cachedParticles.Length; i++)
        {
        	var p = cachedParticles[i];
            p.velocity = p.velocity.normalized * bigParticleSpeed;
            cachedParticles[i] = p;
        }

        bigDustParticles.SetParticles(cachedParticles, cachedParticleCount);
        
        
        cachedParticleCount = mediumDustParticles.particleCount;
        cachedParticles = new ParticleSystem.Particle[cachedParticleCount];
        mediumDustParticles.GetParticles(cachedParticles);

        for (int i = 0; i < cachedParticles.Length; i++)
        {
        	var p = cachedParticles[i];
            p.velocity = p.velocity.normalized * bigParticleSpeed;
            cachedParticles[i] = p;
        }

        mediumDustParticles.SetParticles(cachedParticles, cachedParticleCount);
        
        
        cachedParticleCount = smallDustParticles.particleCount;
        cachedParticles = new ParticleSystem.Particle[cachedParticleCount];
        smallDustParticles.GetParticles(cachedParticles);

        for (int i = 0; i < cachedParticles.Length; i++)
        {
        	var p = cachedParticles[i];
            p.velocity = p.velocity.normalized * bigParticleSpeed;
            cachedParticles[i] = p;
        }

        smallDustParticles.SetParticles(cachedParticles, cachedParticleCount);
	}

	/// <summary>
	/// Slows only the dust playback; game time is untouched.
	/// </summary>
	void SlowParticleTime()
	{
		bigDustParticles.playbackSpeed = .6f;
		mediumDustParticles.playbackSpeed = .6f;
		smallDustParticles.playbackSpeed = .6f;
	}
	
	void ResetParticleTime()
	{
		bigDustParticles.playbackSpeed = 1f;
		mediumDustParticles.playbackSpeed = 1f;
		smallDustParticles.playbackSpeed = 1f;
	}
	
	
	

	//___________________
	//SCREEN FLIP
	
	[Header("Flip Variables")]
	
	[SerializeField]
	private bool flip = false;
	
	/// <summary>
	/// Real-time seconds for the 180-degree rotation.
	/// </summary>
	[SerializeField]
	private float flipDuration = .5f;
	
	/// <summary>
	/// Time-scale change per real second: 2 takes time scale from 1 to 0 in about 0.5 s.
	/// </summary>
	[SerializeField]
	private float slowDownRate = 2f;
	
	[SerializeField]
	private Vector3 flipTarg;
	
	public bool isFlipping = false;
	
	/// <summary>
	/// Listeners receive the state being flipped to, raised before any rotation happens.
	/// </summary>
	public delegate void CameraFlipEvent(bool flipped);
	
	public static event CameraFlipEvent OnCameraFlipEvent;
	
	

	public bool IsFlipped {
		get {
			return flip;
		}
	}
	
	public enum ScreenEdge
	{
		Top,
		Bottom,
		Left,
		Right
	}

	public void TriggerCameraFlip(bool instant = false, bool yCamReset = false)
	{
		// Requests made while a flip is in progress are ignored, including the flip event.
		if(isFlipping == true) return;
		
		if(OnCameraFlipEvent != null)
			OnCameraFlipEvent(!this.IsFlipped);
		
		if(instant == true)
		{
			Flip();
		}else if(yCamReset)
		{
			StartCoroutine(CameraFlipLokiSpecial());
		}else
		{
			StartCoroutine(CameraFlip());
		}
	}
	
	/// <summary>
	/// Freezes input, ramps time scale down to 0, rotates over flipDuration in real time, toggles
	/// flip, then ramps time back to 1 and restores input.
	/// </summary>
	private IEnumerator CameraFlip() {
		
		isFlipping = true;
		var playerController = UtilityManager.GetPlayerController();
		playerController.enabled = false;
		
		while(Time.timeScale > 0) {
			// Unscaled delta is used because scaled delta shrinks to zero as time scale falls.
			float tScale = slowDownRate * Time.unscaledDeltaTime;
			
			if(tScale >= Time.timeScale) {
				Time.timeScale = 0;
			}else{
				Time.timeScale -= tScale;
			}
			
			
			yield return null;
		}
		
		if(Time.timeScale < 0) Time.timeScale = 0;
		float startTime = Time.unscaledTime;
		float timer = startTime + flipDuration;


		if (!flip)
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 180), "time", flipDuration, "ignoretimescale", true));
		else
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Vector3.zero, "time", flipDuration, "ignoretimescale", true));

		while (timer > Time.unscaledTime) {
			yield return null;
		}
		
		// flip changes only after the rotation ends, so IsFlipped, CurScreenY and the static
		// converters report the old state until then.
		flip = !flip;
		
		while(Time.timeScale < 1) {
			
			float tScale = slowDownRate * Time.unscaledDeltaTime;
			
			if(tScale >= Time.timeScale) {
				Time.timeScale = 1;
			}else{
				Time.timeScale += tScale;
			}
			
			yield return null;
		}
		
		if(Time.timeScale > 1) Time.timeScale = 1;
		
		playerController.enabled = true;
		isFlipping = false;
	}
	/// <summary>
	/// Same sequence as CameraFlip, but during the rotation it also pulls the vertical offset
	/// toward -30 through the manual float override.
	/// </summary>
	private IEnumerator CameraFlipLokiSpecial() {
		
		isFlipping = true;
		var playerController = UtilityManager.GetPlayerController();
		playerController.enabled = false;
		
		while(Time.timeScale > 0) {
			float tScale = slowDownRate * Time.unscaledDeltaTime;
			
			if(tScale >= Time.timeScale) {
				Time.timeScale = 0;
			}else{
				Time.timeScale -= tScale;
			}
			
			
			yield return null;
		}
		
		if(Time.timeScale < 0) Time.timeScale = 0;
		float startTime = Time.unscaledTime;
		float timer = startTime + flipDuration;

		if (!flip)
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 180), "time", flipDuration, "ignoretimescale", true));
		else
			iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Vector3.zero, "time", flipDuration, "ignoretimescale", true));

		while (timer > Time.unscaledTime) {
			
			float timeSinceStart = Time.unscaledTime - startTime;
			// perc rises from 0 to 1 over the rotation. Because each Lerp starts from the
			// already-moved value, the offset closes in faster than linearly.
			float perc = timeSinceStart / flipDuration;
			if (flip)
			{	curYOffset = Mathf.Lerp(curYOffset, -30f, perc);	}
			else
			{	curYOffset = Mathf.Lerp(curYOffset, -30f, perc);	}

			TriggerYOffsetOverride(curYOffset);

			yield return null;
		}
		
		flip = !flip;
		
		while(Time.timeScale < 1) {
			
			float tScale = slowDownRate * Time.unscaledDeltaTime;
			
			if(tScale >= Time.timeScale) {
				Time.timeScale = 1;
			}else{
				Time.timeScale += tScale;
			}
			
			yield return null;
		}
		
		if(Time.timeScale > 1) Time.timeScale = 1;
		
		playerController.enabled = true;
		isFlipping = false;
	}
	
	/// <summary>
	/// Rotates and toggles in one step, with no time-scale ramp and no change to player input.
	/// </summary>
	void Flip()
	{
		if (!flip)
			this.transform.rotation = Quaternion.Euler(0, 0, 180);
		else
			this.transform.rotation = Quaternion.identity;

		flip = !flip;
	}
	
	public static Vector3 WorldToScreen(Vector3 worldPos) {
		Vector3 screenPos = Vector3.zero;
		// Relies on the static instance set in Awake; the camera used for the conversion is
		// Camera.main.
		Transform camTransform = instance.transform;
		
		// Unrotates the camera for the conversion and then restores it, so the viewport
		// coordinates ignore the 180-degree flip.
		if (instance.flip) {
			Vector3 reset = camTransform.rotation.eulerAngles;
			
			camTransform.rotation = Quaternion.Euler(Vector3.zero);
			
			screenPos = Camera.main.WorldToViewportPoint(worldPos);
			
			camTransform.rotation = Quaternion.Euler(reset);
		} else {
			screenPos = Camera.main.WorldToViewportPoint(worldPos);
		}
		
		return screenPos;
	}
	
	public static Vector3 ScreenToWorld(Vector3 screenPos) {
		Vector3 worldPos = Vector3.zero;
		Transform camTransform = instance.transform;
		
		if (instance.flip) {
			Vector3 reset = camTransform.rotation.eulerAngles;
			
			camTransform.rotation = Quaternion.Euler(Vector3.zero);
			
			worldPos = Camera.main.ViewportToWorldPoint(screenPos);
			
			camTransform.rotation = Quaternion.Euler(reset);
		} else {
			worldPos = Camera.main.ViewportToWorldPoint(screenPos);
		}
		
		return worldPos;
	}
	
	/// <summary>
	/// Each edge lies 10% of the viewport beyond the visible screen. Only the named axis of the
	/// result is used, so the other coordinate of 0 doesn't matter.
	/// </summary>
	public static float GetScreenEdgePos(ScreenEdge edge)
	{
		float worldEdgePos = 0;
		
		switch(edge) {
			case ScreenEdge.Top:
				worldEdgePos = ScreenToWorld(new Vector2(0, 1.1f)).y;
				break;
				
			case ScreenEdge.Bottom:
				worldEdgePos = ScreenToWorld(new Vector2(0, -.1f)).y;
				break;
				
			case ScreenEdge.Left:
				worldEdgePos = ScreenToWorld(new Vector2(-.1f, 0)).x;
				break;
				
			case ScreenEdge.Right:
				worldEdgePos = ScreenToWorld(new Vector2(1.1f, 0)).x;
				break;
		}
		
		return worldEdgePos;
	}

	public SpriteRenderer BiomeShiftObj {
		get { return biomeShiftObj; }
	}

	
	public TargetY CurY {
		get {
			// An active event or explicit override takes precedence over the stored placement.
			if(yPositionOverride) {
				return yPositionOverrideVal;
			}
			
			return curY;
		}
		// Setting the placement immediately retargets the offset unless an override holds it.
		set {
			curY = value;
			TriggerYOffsetReset_Pursuers();
		}
	}

	/// <summary>
	/// Unflipped, Top is 0.8, MidTop 0.75, Mid 0.5, MidLow 0.3 and Low 0.15. While flipped the
	/// scale is mirrored (Top 0.15, Low 0.8), so a placement looks the same after the 180-degree
	/// rotation.
	/// </summary>
	public float CurScreenY(TargetY _target) {
		
		float val = .8f;
		
		if(flip == false) {
		
			if(_target == TargetY.MidTop) {
				
				val = .75f;
				
			}else if(_target == TargetY.Mid) {
				
				val = .5f;
				
			}else if(_target == TargetY.MidLow) {
				
				val = .3f;
				
			}else if(_target == TargetY.Low) {
				
				val = .15f;
				
			}

		}else{

			val = .15f;

			if(_target == TargetY.MidTop) {
				
				val = .3f;
				
			}else if(_target == TargetY.Mid) {
				
				val = .5f;
				
			}else if(_target == TargetY.MidLow) {
				
				val = .75f;
				
			}else if(_target == TargetY.Low) {
				
				val = .8f;
				
			}
		}
		
		return val;
	}
	public float CurScreenY_Offset(TargetY _target) {
		
		// The result depends on Camera.main's current position and size, so it changes during a
		// resize.
		float val = this.CurScreenY(_target);
		
		
		val = Camera.main.ViewportToWorldPoint(new Vector3(0, val, 0)).y;
		
		return val;
	}


	public bool CenterOnTarget {
		get {
			return centerOnTarget;
		}
		set {
			centerOnTarget = value;
		}
	}
	
	public static LevelCameraScript instance = null;
}
