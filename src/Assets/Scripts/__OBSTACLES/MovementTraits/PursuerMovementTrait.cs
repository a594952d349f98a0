/*
 * Moves a pursuing enemy relative to the falling player. Until the player comes within
 * detectDistance, it does not move. Once sighted, MovementBehaviour picks a vertical speed each
 * frame as a ratio of the player's fall speed: pursuit, waiting or holding, by distance, shifted
 * by the enemy's squad slot. A flying enemy can also bank toward a target lane. Membership in the
 * squad's Squadron list is removed on deactivate, disable and destroy. With brakeBehaviour, a
 * Player acceleration-change event can start a timed brake that overrides the vertical speed.
 */
using UnityEngine;
using System.Collections;

public class PursuerMovementTrait : BaseMovementTrait 
{
	[SerializeField]
	private bool canSwitchLanes;

	[SerializeField]
	private bool rotateToLaneSwitch;

	[SerializeField]
	private float reactionTime = 1f;

	[Tooltip("False to lock behaviour if target acquired while pursuing")]
	[SerializeField]
	private bool switchWhilePursuing = true;

	[SerializeField]
	private float detectDistance = 40f;

	[SerializeField]
	private float pursuitDistance = 25f;

	[SerializeField]
	private float waitingDistance = 20f;

	[SerializeField]
	private float bankingSpeed = 15f;

	[SerializeField]
	private float bankingTurnSpeed = 0.1f;

	[SerializeField]
	private float holdingSpeedRatio = 1f;

	[SerializeField]
	private float pursuitSpeedRatio = 1.5f;

	[SerializeField]
	private float waitingSpeedRatio = -0.5f;


	//Brake Behaviour
	[SerializeField]
	private bool brakeBehaviour;

	[SerializeField]
	private float brakeReactionTimeMin = 0.25f;

	[SerializeField]
	private float brakeReactionTimeMax = 0.5f;


	[SerializeField]
	private bool enablePursuitEffects = true;

	[SerializeField]
	private Player.PlayerPursuitFactor pursuitFactor;

	private CavernEnemySquad squad;
	/// <summary>
	/// Holds pursuit, waiting, holding or braking, and is only written here.
	/// </summary>
	private string behaviour = string.Empty;


	private Player Target
	{
		get
		{
			if(target == null)
			{
				target = UtilityManager.GetPlayer();
			}
			return target;
		}
	}
	private Player target;

	//External Control
	private bool disablePursuit;
	public bool DisablePursuit
	{
		get { return disablePursuit; }
		set { disablePursuit = value; }
	}

	private bool disableWaiting;
	public bool DisableWaiting
	{
		get { return disableWaiting; }
		set { disableWaiting = value; }
	}

	/// <summary>
	/// Used in place of the distance-based ratios while DisablePursuit is true.
	/// </summary>
	private float overrideSpeedRatio = 3f;
	public float OverrideSpeedRatio
	{
		get { return overrideSpeedRatio; }
		set { overrideSpeedRatio = value; }
	}

	private bool targetLocked;
	private bool braking;
	private float cachedX;
	private float reactionTimer;
	private float targetSpeedRatioY;
	private Vector2 cachedSpeed;
	private float speedX;
	private float speedY;
	private float brakeOverrideSpeed;

	public override bool CanMove
	{
		get { return true; }
	}

	public override bool CanSpecialMove
	{
		get { return false; }
	}

	public override void Start ()
	{
		base.Start();
		curSquadPosition = 0;

		cachedX = body.position.x;

		if(owner != null && owner.Squad != null)
		{
			squad = owner.Squad;
		}
	}

	public override void Deactivate()
	{
		if(squad != null)
		{
			squad.Squadron.Remove(owner);
		}

		curSquadPosition = 0; // set it back to default as well
		targetLocked = false;
	}

	public void SetActive(bool enable, bool targetSighted = false)
	{
		// Enabling re-runs Start, which refreshes cachedX and the squad reference.
		enabled = enable;
		if(enable)
		{
			Start();
		}
	}

	public virtual void SpeedReset(float _speedX=0, float _speedY=0)
	{
		cachedSpeed.x = _speedX;
		targetSpeedRatioY = _speedY;

		tarSpeed.x = cachedSpeed.x;
		// AccelerationMultiplier is one-based. Example: multiplier 2 reads FallSpeeds[1]; with
		// FallSpeeds[1] = 10 and a ratio of 1.5, the target y speed is 15.
		tarSpeed.y = Target.FallSpeeds[Target.AccelerationMultiplier-1] * targetSpeedRatioY;
		base.SpeedReset();
	}


	//Handle the subscription 
	public void OnEnable()
	{
		if(brakeBehaviour)
		{
			// The same flag governs subscribing and unsubscribing, so the handler is added and
			// removed in pairs.
			Player.OnAccelerationChange += Brake;
		}
		braking = false;
	}

	public void OnDisable()
	{
		if(brakeBehaviour)
		{
			Player.OnAccelerationChange -= Brake;
		}

		// Removes the owner from its own squad and from the generator's squad, then notifies the
		// generator with the pursuit factor.
		if(squad != null && squad.Squadron.Contains(owner))
		{
			squad.Squadron.Remove(owner);
		}

		//Make sure to remove from squad if object is disabled
		if(owner.Generator != null && owner.Generator.Squad != null)
		{
			if(owner.Generator.Squad.Squadron.Contains(owner))
			{
				owner.Generator.Squad.Squadron.Remove(owner);
			}
		}

		if(owner.Generator != null)
		{
			owner.Generator.RemoveFromSquad(owner, pursuitFactor);
		}
	}

	public void OnDestroy()
	{
		//Make sure to remove item from squad if object is destroyed
		if(squad != null && squad.Squadron.Contains(owner))
		{
			squad.Squadron.Remove(owner);
		}
	}

	private float pursuitOffset
	{
		// Example: slot 2 with an increment of 3 subtracts 6 from each distance threshold below,
		// so higher slots switch behaviour at different distances than the leader.
		get {return curSquadPosition * squadPositionIncrement;}
	}

	public override void MovementBehaviour ()
	{
		if(!owner.Initd)//To keep the hornet still (leftover from prior code)
		{
			return;
		}

		speedX = 0;
		speedY = 0;

		if(owner.TargetSighted)
		{
			if(squad != null)
			{
				// On the first pass the owner joins the list. Later passes take its index as the
				// slot, so slots shift as earlier members leave.
				if(squad.Squadron.Contains(owner) == false)
				{
					squad.Squadron.Add(owner);
				}
				else
				{
					curSquadPosition = squad.Squadron.FindIndex(x => x == owner);
				}
			}

			if(!braking)
			{	
				if(!disablePursuit)
				{
					// The pursuit test runs first. Example with y 0, offset 0 and defaults:
					// DistanceFallen 22 gives 25 > 22, so pursuit at 1.5 times fall speed.
					// DistanceFallen 30 fails both tests, so holding at 1.
					if(body.position.y + pursuitDistance -(pursuitOffset) > Target.DistanceFallen)
					{
						targetSpeedRatioY = pursuitSpeedRatio;
						owner.CharAnim.SetBool("Pursuing", true);
						behaviour = "pursuit";
					}
					else if(body.position.y + waitingDistance - (pursuitOffset) > Target.DistanceFallen && !disableWaiting)
					{
						targetSpeedRatioY = waitingSpeedRatio;
						owner.CharAnim.SetBool("Pursuing", false);
						behaviour = "waiting";
					}
					else
					{
						targetSpeedRatioY = holdingSpeedRatio;
						owner.CharAnim.SetBool("Pursuing", true);
						behaviour = "holding";
					}

					speedY = Target.FallSpeeds[Target.AccelerationMultiplier-1] * targetSpeedRatioY;
				}
				else
				{
					speedY = Target.FallSpeeds[Target.AccelerationMultiplier-1] * overrideSpeedRatio;
				}
			}
			else
			{
				speedY = brakeOverrideSpeed;
			}

			if(terrainMovementType == EnemyMovementType.Flying)
			{
				//Chance that the hornet can change lanes
				bool acceptSwitchReq = true;
				if(!switchWhilePursuing)
				{
					// With switching while pursuing off, lane requests are accepted only while the
					// enemy's y is below the player's DistanceFallen.
					acceptSwitchReq = body.position.y < target.DistanceFallen;
				}

				if(canSwitchLanes && !braking && reactionTimer < Time.time && acceptSwitchReq) // This is where we make the request to the manager to find a proper empty lane
				{
					// Throttles lane requests to one per reactionTime seconds.
					reactionTimer = Time.time + reactionTime;

					owner.LaneUpdate();

					// The leader in slot 0 follows the player's lane. Other members pick a random
					// open lane in their current row.
					if(curSquadPosition == 0)
					{
						if(owner.CurrentLane != target.CurrentLane)
						{
							owner.TargetLane = target.CurrentLane;
						}
					}
					else
					{
						LevelRow curRow = UtilityManager.GetLevel().layoutManager.CalculateRow(body.position.y); // Required to sample lane data, etc.
								
						// Reiterate until need open lane has been found, else the enemy will occupy the same lane as another
						int maxTries = 10;
						int i = 0;
						// Stops once a pick equals the current lane or after 10 picks. Otherwise
						// the last pick stands.
						do
						{
                            owner.TargetLane = curRow.RandomLane(curRow.OpenSlots(true, false));
							i++;
						} while(owner.TargetLane != owner.CurrentLane && i < maxTries);
					}

				}



				// Banks at a fixed speed toward the target lane and stops once the lanes match.
				if(owner.TargetLane > owner.CurrentLane)
				{
					speedX = bankingSpeed;
				}
				else if(owner.TargetLane < owner.CurrentLane)
				{
					speedX = -bankingSpeed;
				}
				else
				{
					speedX = 0f;
				}

				if(rotateToLaneSwitch)
				{
					float realTarRot = 0f;

					// The tilt is 100 degrees per unit of gap between x and the interpolated
					// target x, negative when moving right. Example: a 0.2 gap gives -20 degrees.
					float newTargetXPos = Mathf.Lerp(body.position.x, BaseLevelManager.CalculatedLane(owner.TargetLane), Time.deltaTime * bankingSpeed);
					if(owner.CurrentLane == owner.TargetLane)
					{
						body.rotation = Quaternion.Slerp(body.rotation, Quaternion.Euler(0f, 0f, realTarRot), Time.deltaTime * 100f);
					}
					else
					{
						if(body.position.x < newTargetXPos)
						{
							realTarRot -= Mathf.Abs(body.position.x - newTargetXPos) * 100f;
						}
						else
						{
							realTarRot += Mathf.Abs(body.position.x - newTargetXPos) * 100f;
						}

						body.rotation = Quaternion.Slerp(body.rotation, Quaternion.Euler(0f, 0f, realTarRot), Time.deltaTime * bankingSpeed);
					}
				}
			}
		}
		else
		{
			tarSpeed = Vector2.zero;
			if(body.position.y + detectDistance > Target.DistanceFallen)
			{
				reactionTimer = Time.time + 0.5f;
				owner.PlayerSighted();
				TargetSighted();

				// The first sighted frame moves at the lowest fall speed times holdingSpeedRatio.
				// SpeedReset with its defaults zeroes the cached ratios first.
				speedY = Target.FallSpeeds[0] * holdingSpeedRatio;
				SpeedReset();
			}
		}

		// Target speed is rebuilt from speedX and speedY every frame, then applied through
		// lane-aware acceleration.
		tarSpeed = new Vector2(speedX, speedY);
		Move(AcceleratedPositionLanes());
	}

	public override IEnumerator SpecialMovementBehaviour ()
	{
		yield break;
	}	

	public override void TargetSighted ()
	{
		base.TargetSighted();

		//Send a message to the generator to start the gathering
		if(enablePursuitEffects && owner.Generator != null && squad != null)
		{
			owner.Generator.AddToSquad(owner, pursuitFactor);
			// The slot becomes the owner's index in the list, or -1 if it is not yet listed.
			curSquadPosition = squad.Squadron.FindIndex(x => x == owner);
		}

		reactionTimer = reactionTime + Time.time;
		owner.CharAnim.SetTrigger("PlayerDetected");
	}

	public void Brake(int playerSpeed)
	{
		// Only a player speed of 1 starts a brake, and never while locked or already braking.
		if(playerSpeed == 1)
		{
			if(!targetLocked && !braking)
			{
				StartCoroutine(BrakeEffect());	
			}
		}
	}

	private IEnumerator BrakeEffect()
	{
		behaviour = "braking";

		// The label changes at once, but the brake starts after a random delay between min and
		// max.
		yield return new WaitForSeconds(Random.Range(brakeReactionTimeMin, brakeReactionTimeMax));

		braking = true;
		brakeOverrideSpeed = Target.BrakeSpeed;

		owner.CharAnim.SetTrigger("Brake");

		tarSpeed.y = 0;


		// Waits until this enemy's vertical speed differs from the player's current speed.
		while(curSpeed.y == Target.CurrentSpeed)
		{
			yield return null;
		}

		// Holds the brake for another brakeReactionTimeMin seconds before normal pursuit resumes.
		yield return new WaitForSeconds(brakeReactionTimeMin);

		braking = false;
	}
}
