/*
 * Stages a whale encounter over a fixed duration. It switches to the event layout, waits for the
 * player to dive further, and centres the camera. It then moves a spawned whale down into view,
 * alternates blow effects on it, and moves it back off screen. Whale heights are kept in viewport
 * terms and converted to world Y every fixed step, so the whale follows the camera as it moves.
 * The blowing phase lasts the inherited Duration, and the whale's Animator is driven by the same
 * timer that switches the blow effect, keeping animation and effect in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CavernEvent_HuffNPuff : CavernDurationalEvent
{

    [SerializeField]
    private WhaleBehavior whalePrefab;
    private Animator whaleAnimator;

    //Timing Stats
    [SerializeField]
    private float introductionDiveLength;
    [SerializeField]
    private float approachDuration;
    //Distance per second
    [SerializeField]
    private float approachSpeed;
    [SerializeField]
    private float departureDelay;
    [SerializeField]
    private float idleMin;
    [SerializeField]
    private float idleMax;
    [SerializeField]
    private float exhaleMin;
    [SerializeField]
    private float exhaleMax;
    [SerializeField]
    private float inhaleMin;
    [SerializeField]
    private float inhaleMax;
    //The amount of time in seconds that remains on the blow timer before whale becomes exhausted.
    [SerializeField]
    private float exhaustionThreshold;

    public override void Init(BaseLevelManager _level)
    {
        base.Init(_level);
        if(eventLayout == null)
        {
            CavernLayout previousLayout = GetComponent<CavernLayout>();
        }
        // The layout is initialised only when one is assigned; EventBehaviour later hands it to
        // the layout manager.
        if(eventLayout != null)
        {
            eventLayout.Init(level);
        }
    }

    protected override IEnumerator EventBehaviour()
    {

        level.layoutManager.DetermineLayout(eventLayout, new CavernLayout.LayoutConfig(9, false, true));

        Player player = UtilityManager.GetPlayer();
        // DistanceFallen drops as the player dives, so this waits until it has decreased by
        // introductionDiveLength from its current value.
        float timer = player.DistanceFallen - introductionDiveLength;
        while (player.DistanceFallen > timer)
        {
            yield return null;
        }

        //The position (in viewport coords) at which the whale begins.
        Vector3 startingPos = new Vector3(0.5f, 1.5f, 0);
        //The position (in viewport coords) at which the whale will circle.
        Vector3 targetPos = new Vector3(0.5f, 0.8f, 0);

        LevelCameraScript.instance.TriggerYOffset(LevelCameraScript.TargetY.Mid);
        // Waits until the player sits within 0.05 viewport units of the camera's mid target before
        // the whale appears.
        while(Mathf.Abs(Camera.main.WorldToViewportPoint(level.Player.transform.position).y - level.MainCamera.CurScreenY(LevelCameraScript.TargetY.Mid)) > 0.05f)
        {
            yield return null;
        }
        
        // The whale is spawned at viewport Y 1.5, half a screen above the top edge, in the lane
        // five past the level's lane offset.
        Transform whaleTR = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.Whale, new Vector3(BaseLevelManager.CalculatedLane(level.LaneOffset + 5), Camera.main.ViewportToWorldPoint(startingPos).y, 0), whalePrefab.transform, true);
        WhaleBehavior whale = whaleTR.GetComponent<WhaleBehavior>();
        whaleAnimator = whale.GetComponentInChildren<Animator>();

        //Approach Loop
        timer = Time.time + approachDuration;
        float startTime = Time.time;
        while (timer > Time.time)
        {
            // t runs from 0 to 1 over approachDuration, e.g. halfway through, the whale is at
            // viewport Y 1.15, between 1.5 and 0.8.
            float t = (Mathf.Abs(Time.time - startTime))/approachDuration;
            float whaleY = Mathf.Lerp(startingPos.y, targetPos.y, t);
            whale.tr.position = new Vector3(whale.tr.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0, whaleY, 0)).y, 0);

            yield return new WaitForFixedUpdate();
        }
        // Snaps to the exact target, since the last stepped frame can stop short of t = 1.
        whale.tr.position = new Vector3(whale.tr.position.x, Camera.main.ViewportToWorldPoint(targetPos).y, 0);

        //Idle Loop
        float xPos = whale.tr.position.x;
        // Parenting to the camera carries the whale with the view while it blows; the loop below
        // still pins its x each step.
        whale.tr.parent = Camera.main.transform;
        timer = Time.time + Duration;
        float idleTimer = Random.Range(idleMin, idleMax);
        float breathTimer = Random.Range(exhaleMin, exhaleMax);
        bool active = false;
        bool exhausted = false;
        float actionTimer = 0;
        bool inhale = false;
        whaleAnimator.SetFloat("Exhausted", 0);
        while (timer > Time.time)
        {
            //Keep the whale locked to the same x position as determined (just in case the parenting doesn't work).
            whale.tr.position = new Vector3(xPos, whale.tr.position.y, whale.tr.position.z);

            // Once less than exhaustionThreshold seconds remain, the Exhausted parameter is set
            // for the rest of the phase.
            if(!exhausted && (timer - Time.time) < exhaustionThreshold)
            {
                whaleAnimator.SetFloat("Exhausted", 1);
            }
            // Each expiry of actionTimer flips active. An active action is followed by an idle
            // pause, and an idle pause by a breath that alternates exhale (Boosted) and inhale
            // (Slowed). It starts with exhale because inhale begins false, so the order is exhale,
            // idle, inhale, idle, exhale.
            if(actionTimer <= Time.time)
            {
                if (active)
                {
                    actionTimer = Time.time + Random.Range(idleMin, idleMax);
                    whaleAnimator.SetBool("Inhaling", false);
                    whaleAnimator.SetBool("Exhaling", false);
                    whale.ApplyBlowEffect(BlowEffectType.None);
                }
                else
                {
                    //Wind Effect New.
                    if (inhale)
                    {
                        actionTimer = Time.time + Random.Range(inhaleMin, inhaleMax);
                        whaleAnimator.SetBool("Inhaling", true);
                        whaleAnimator.SetBool("Exhaling", false);
                        whale.ApplyBlowEffect(BlowEffectType.Slowed);
                    }
                    else
                    {
                        actionTimer = Time.time + Random.Range(exhaleMin, exhaleMax);
                        whaleAnimator.SetBool("Inhaling", false);
                        whaleAnimator.SetBool("Exhaling", true);
                        whale.ApplyBlowEffect(BlowEffectType.Boosted);
                    }
                    inhale = !inhale;
                }
                active = !active; //Inverse this at end of active timer to create two active blocks.
            }
            yield return new WaitForFixedUpdate();
        }
        // Clears the animation and blow effect so nothing stays applied after the phase, then
        // detaches the whale from the camera.
        whaleAnimator.SetBool("Inhaling", false);
        whaleAnimator.SetBool("Exhaling", false);
        whale.ApplyBlowEffect(BlowEffectType.None);
        whale.tr.parent = null;

        timer = Time.time + departureDelay;
        // While waiting, the whale is reset to the target viewport height each step because it no
        // longer follows the camera.
        while(timer >= Time.time)
        {
            whale.tr.position = new Vector3(whale.tr.position.x, Camera.main.ViewportToWorldPoint(targetPos).y, 0);
            yield return new WaitForFixedUpdate();
        }

        //Move Up And Off Screen
        targetPos = new Vector3(0.5f, 1.5f, 0);
        // Departure reverses the approach, moving from viewport Y 0.8 to 1.5 over the same
        // approachDuration.
        startingPos = new Vector3(0.5f, 0.8f, 0);
        //Departure Loop
        timer = Time.time + approachDuration;
        startTime = Time.time;
        while (timer > Time.time)
        {
            float fracJourney = (Mathf.Abs(Time.time - startTime)) / approachDuration;
            float whaleY = Mathf.Lerp(startingPos.y, targetPos.y, fracJourney);
            whale.tr.position = new Vector3(whale.tr.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0, whaleY, 0)).y, 0);

            yield return new WaitForFixedUpdate();
        }

        yield break;
        
    }

}
