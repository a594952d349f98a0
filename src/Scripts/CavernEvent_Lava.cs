/*
 * Runs a chase in which lava spawned at the top of the screen follows the player downward until
 * the player gets escapeDistance below it. Its target height is the player's fall position plus
 * yOffset minus chaseVal times speedIncrementor, so chaseVal measures how much ground the lava has
 * gained. chaseVal is raised on a timer by the chaseSpeeds entry for the player's acceleration. It
 * is also adjusted from outside through OnPlayerAccelerationChange and Recede, which are hooked to
 * player and lava events. On escape it fires OnLavaEscape and removes the lava.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CavernEvent_Lava : CavernDurationalEvent {

    [Header("Lava Properties")]

    [SerializeField]
    private Transform lavaPrefab;
	[SerializeField]
	private float yOffset = 50;
	[SerializeField]
	private float speed = .05f;
    [SerializeField]
    private float escapeDistance;
    [SerializeField]
    private float speedIncrementor = 5;
    [SerializeField]
    private float speedChangeRate = 2;
    /// <summary>
    /// Indexed by AccelerationMultiplier minus one, by 0 before the lava has been seen, and by 2
    /// during a biome shift, so it needs at least three entries.
    /// </summary>
    [SerializeField]
    private int[] chaseSpeeds = { -1, 1, 2 };//Slow to catch, then speed from there based on acceleration. 0 Is From Boost, 1 is normal speed, -1 is not at all.
    [SerializeField]
    private int boostIncrement = 3;
    [SerializeField]
    private int brakeDecrement = 1;
    [SerializeField]
    private int hitIncrement = 7;

    private bool receding = false;
    private int chaseVal = 0;
    private bool seen = false;

    //Event and delegates to implement functionality externally.
    public static event LavaEscape OnLavaEscape;
    public delegate void LavaEscape();

    public override void Init(BaseLevelManager _level)
    {
        base.Init(_level);
        eventType = CavernEventType.Lava;
        // Subscribed for the object's lifetime and removed in OnDestroy, unlike the acceleration
        // handler, which is tied to each run.
        LavaTrait.OnLavaEntered += Recede;
    }

    private void OnDestroy()
    {
        LavaTrait.OnLavaEntered -= Recede;
    }

    protected override IEnumerator EventBehaviour ()
    {
        receding = false;
        chaseVal = 0;
        Player player = level.Player;
        Player.OnAccelerationChange += OnPlayerAccelerationChange;

        RaiseNotificationStart(Player_GUI.NotificationType.Top);

        Transform lava = (Transform)Instantiate(lavaPrefab, new Vector3(BaseLevelManager.CalculatedLane(level.Player.CurrentLane), LevelCameraScript.GetScreenEdgePos(LevelCameraScript.ScreenEdge.Top), 0), Quaternion.identity);

        float durationTimer = Duration + Time.time;
        float speedTimer = speedChangeRate + Time.time;
        seen = false;
        // The loop cannot end before the lava has first come into view, even if the player is
        // already far enough below it.
        while (player.DistanceFallen > lava.position.y - escapeDistance || !seen)
        {
            float newYPos = 0;
            int speedVal = player.AccelerationMultiplier - 1;
            if (!seen)
            {
                // The lava counts as seen once it is below 85% of the viewport height. Until then
                // the first chase speed applies, -1 by default, which pulls it back.
                if(Camera.main.WorldToViewportPoint(lava.position).y < 0.85f)
                {
                    seen = true;
                }
                else
                {
                    speedVal = 0;
                }
            }
            if(level.eventManager.BiomeShift != null && level.eventManager.BiomeShift.Available)
            {
                speedVal = 2;
            }
            if (player.IsAlive && level.Player.Health > -1)
            {
                if (speedTimer < Time.time)
                {
                    chaseVal += chaseSpeeds[speedVal];
                    speedTimer = Time.time + speedChangeRate;
                }

                // With yOffset 50, chaseVal 4 and speedIncrementor 5, the target is 30 units above
                // the player; the lerp moves only a fraction of the gap each step.
                float yPos = player.DistanceFallen + yOffset - (chaseVal * speedIncrementor);
                newYPos = Mathf.Lerp(lava.position.y, yPos, speed * Time.deltaTime);
            }
            else
            {
                // Once the player is dead or out of health, the lava just drifts upward at speed
                // units per second.
                newYPos = lava.position.y + speed * Time.deltaTime;
            }
            lava.position = new Vector3(lava.position.x, newYPos, lava.position.z);
            yield return new WaitForFixedUpdate();
        }
        // After the escape, the lava moves only if the player is dead; otherwise this waits until
        // it is above the top of the viewport.
        while(Camera.main.WorldToViewportPoint(lava.position).y < 1)
        {
            if (!level.Player.IsAlive || level.Player.Health <= 0) lava.position = new Vector3(lava.position.x, lava.position.y + speed * Time.deltaTime, lava.position.z);
            yield return null;
        }

        //Trigger OnLavaEscape Event upon reaching the top of the screen.
        if (OnLavaEscape != null)
        {
            OnLavaEscape();
        }

        Player.OnAccelerationChange -= OnPlayerAccelerationChange;
        Destroy(lava.gameObject);
        LevelCameraScript.instance.TriggerZoomReset();
        Cleanup();
        RaiseNotificationEnd(Player_GUI.NotificationType.Top);
    }


    //This function monitors acceleration changes while this event is running.
    public void OnPlayerAccelerationChange (int val)
    {
        //If we're accelerating lose ground.
        if (val > 1)
        {
            // A boost takes boostIncrement off chaseVal only after the lava is seen; any
            // multiplier of 1 or less adds brakeDecrement.
            if (seen)
            {
                chaseVal -= boostIncrement;
            }
        }
        //Otherwise gain ground.
        else
        {
            chaseVal += brakeDecrement;
        }
    }

    //Called when lava is entered.
    public void Recede()
    {
        chaseVal -= hitIncrement;
    }

}
