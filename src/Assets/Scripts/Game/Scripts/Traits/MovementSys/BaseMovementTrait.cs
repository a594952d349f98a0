/*
 * Base class for enemy and object movement. Derived types supply MovementBehaviour, and attack
 * traits also call it directly while they take over the movement. Awake and Start resolve an
 * owner, either the serialized override or a CavernEnemy on the same object. From that owner they
 * take the body transform, the rigidbody and the terrain type. Without an owner they fall back to
 * this object's own transform and Rigidbody2D. Helpers ease curSpeed toward tarSpeed and turn it
 * into a next position, and Move applies that position through the rigidbody when there is one.
 * GroundCheck is a serializable probe that tests for floor and obstacles with raycasts on the
 * level's wall layer.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseMovementTrait : MonoBehaviour
{
	[SerializeField]
	protected string movementName;
	[SerializeField]
	protected Vector2 tarSpeed;
	/// <summary>
	/// When assigned, this takes priority over any CavernEnemy found on the same object.
	/// </summary>
	[SerializeField]
	private CavernEnemy ownerHack;
	[SerializeField]
	private MovementTypes movementType;
	[SerializeField]
	protected float targetZ;
	[SerializeField]
	protected float speedRateChange = 15.0f;
	protected IMovingEntity owner;
	protected GameObject go;
	protected Transform body;
	protected Rigidbody2D rigid;
	protected float targetRotate;
	protected float curRotate;
	protected int curSquadPosition;
	/// <summary>
	/// Holds the serialized target speed as it was at Awake, before any attack overwrites
	/// TargetSpeed.
	/// </summary>
	protected Vector2 cachedTarSpeed;
	protected Vector2 curSpeed;
	/// <summary>
	/// Starts at (1, 1) in Awake.
	/// </summary>
	protected Vector2 environmentSpeedModifier;

	protected EnemyMovementType terrainMovementType = EnemyMovementType.Flying;
	protected float squadPositionIncrement = 6.0f;

	public enum MovementTypes
	{
		Linear,
		Pursuer
	}


	protected Transform Body { get { return this.body; } }

	/// <summary>
	/// Attack traits read CurSpeed.y to save the vertical speed before they change TargetSpeed.
	/// </summary>
	public Vector2 CurSpeed
	{
		get
		{
			return this.curSpeed;
		}
	}

	public Vector2 TargetSpeed
	{
		get
		{
			return this.tarSpeed;
		}
		set
		{
			this.tarSpeed = value;
		}
	}

	public float TargetRotate
	{
		get
		{
			return this.targetRotate;
		}
		set
		{
			this.targetRotate = value;
		}
	}

	public int CurSquadPosition
	{
		get
		{
			return this.curSquadPosition;
		}
	}

	public abstract bool CanMove
	{
		get;
	}

	public abstract bool CanSpecialMove
	{
		get;
	}

	public virtual void Awake()
	{
		// Awake ignores the owner's absence. Start runs the same resolution again, so an owner
		// found only by then still supplies body, rigidbody and terrain type.
		if (this.ownerHack != null)
		{
			this.owner = this.ownerHack;
		}
		else if (this.owner == null)
		{
			this.owner = this.GetComponent <CavernEnemy>();
		}

		if (this.owner != null)
		{
			this.terrainMovementType = this.owner.EnemyMovementType;
			this.body = this.owner.Wrapper;
			this.go = this.gameObject;
			this.rigid = this.owner.Rigid;
		}
		else
		{
			if (this.body == null)
			{
				this.body = this.transform;
			}

			if (this.go == null)
			{
				this.go = this.gameObject;
			}

			if (this.rigid == null)
			{
				// The object's own Rigidbody2D is tried first, then a broader UtilityManager
				// lookup.
				this.rigid = this.rigidbody2D;
			}

			if (this.rigid == null)
			{
				this.rigid = UtilityManager.GetComponentAll<Rigidbody2D>(this.gameObject);
			}

			this.terrainMovementType = EnemyMovementType.Flying;
		}

		this.cachedTarSpeed = this.tarSpeed;
		// The current speed starts at the target speed, so there is no ramp-up on the first frame.
		this.curSpeed = this.tarSpeed;
		this.curRotate = this.targetRotate;
		this.environmentSpeedModifier = new Vector2(1.0f,1.0f);
	}

	public virtual void Start()
	{
		if (this.owner == null)
		{
			this.owner = this.GetComponent <CavernEnemy>();
		}

		if (this.owner != null)
		{
			this.terrainMovementType = this.owner.EnemyMovementType;
			this.body = this.owner.Wrapper;
			this.go = this.gameObject;
			this.rigid = this.owner.Rigid;
		}
		else
		{
			if (this.body == null)
			{
				this.body = this.transform;
			}

			if (this.go == null)
			{
				this.go = this.gameObject;
			}

			if (this.rigid == null)
			{
				this.rigid = this.rigidbody2D;
			}

			if (this.rigid == null)
			{
				this.rigid = UtilityManager.GetComponentAll<Rigidbody2D>(this.gameObject);
			}

			this.terrainMovementType = EnemyMovementType.Flying;
		}

		// This runs again after the branch above and has the same effect as its owner case.
		if (this.owner != null)
		{
			this.terrainMovementType = this.owner.EnemyMovementType;
		}
	}

	public virtual void SpeedReset()
	{
		// Skips the easing done in the AcceleratedPosition helpers, which is why callers set
		// TargetSpeed first and then call this.
		this.curSpeed = this.tarSpeed;
		this.curRotate = this.targetRotate;
	}

	public virtual void AttackPrep()
	{
	}

	public virtual void TargetSighted()
	{
	}
	
	public abstract void Deactivate();

	public abstract void MovementBehaviour();

	public abstract IEnumerator SpecialMovementBehaviour();

	protected Vector3 AcceleratedPositionLanes()
	{
		Vector3 diff = this.transform.position;

		// Moves the current speed a fraction of the way to the target each frame. With deltaTime
		// 0.02 and a rate of 15 the factor is 0.3, so a current speed of 0 aimed at -10 becomes
		// -3.
		diff = Vector3.Lerp(this.curSpeed, this.tarSpeed, Time.deltaTime * this.speedRateChange);
		this.curSpeed = diff;

		// Below 2 on the LevelCameraScript screen scale, x is pulled toward the owner's target
		// lane, so an owner is required here. Elsewhere both axes move at four times the speed.
		if (LevelCameraScript.WorldToScreen(this.body.position).y < 2f)
		{
			float newX = this.body.position.x;
			// A SmoothStep factor of 0.2 eases to 0.104, so each call closes about 10.4% of the
			// remaining gap to the lane's x.
			newX = Mathf.SmoothStep(this.body.position.x, BaseLevelManager.CalculatedLane(owner.TargetLane), 0.2f);

			diff = new Vector3(newX, this.body.position.y + curSpeed.y * Time.deltaTime, targetZ);
		}
		else
		{
			diff = new Vector3(this.body.position.x + curSpeed.x * 4.0f * Time.deltaTime, this.body.position.y + curSpeed.y * 4.0f * Time.deltaTime, targetZ);
		}
		return diff;
	}

	protected Vector3 AcceleratedPositionFree()
	{
		Vector3 diff = this.transform.position;

		diff = Vector3.Lerp(this.curSpeed, this.tarSpeed, Time.deltaTime * this.speedRateChange);
		this.curSpeed = diff;

		// The same as the lanes version, but x follows curSpeed.x freely instead of being drawn to
		// a lane.
		if (LevelCameraScript.WorldToScreen(this.body.position).y < 2f)
		{
			diff = new Vector3(this.body.position.x + curSpeed.x * Time.deltaTime, this.body.position.y + curSpeed.y * Time.deltaTime, targetZ);
		}
		else
		{
			diff = new Vector3(this.body.position.x + curSpeed.x * 4.0f * Time.deltaTime, this.body.position.y + curSpeed.y * 4.0f * Time.deltaTime, targetZ);
		}
		return diff;
	}

	public void Move(Vector3 _newPos)
	{
		if (this.rigid != null)
		{
			this.rigid.MovePosition(_newPos);
			// curRotate is added on every call, so a non-zero value makes the body spin steadily
			// rather than hold an angle.
			this.rigid.MoveRotation(this.rigid.rotation + this.curRotate);
		}
		else
		{
			// Without a rigidbody, position is set directly and no rotation is applied.
			this.body.position = _newPos;
		}
	}

	private IEnumerator IndependentMovement(bool timed, float duration)
	{
		float timer = Time.time + duration;
		// When timed is false the loop never ends on its own, and only stopping the coroutine ends
		// it.
		while (timed == false || Time.time < timer)
		{
			this.MovementBehaviour();
			yield return new WaitForFixedUpdate();
		}
	}

	[System.Serializable]
	protected class GroundCheck
	{
		[SerializeField]
		private Transform root;
		[SerializeField]
		private Transform floorCheck;
		[SerializeField]
		private Transform obstacleCheck;
		[SerializeField]
		private float detectWallDist = 5.0f;
		private RaycastHit2D[] footingHits = new RaycastHit2D[0];
		
		public Transform Root
		{
			get
			{
				return this.root;
			}
		}
		
		/// <summary>
		/// Footing is true only when the short floor ray hits wall-layer geometry and the longer
		/// obstacle ray hits nothing. A clear floor or a blocked path gives false.
		/// </summary>
		public bool CheckFooting(Transform body)
		{
			bool onFooting = false;

			// The floor ray starts 3 units below the body's y, at floorCheck's x, and is 0.25
			// long.
			RaycastHit2D _hit = Physics2D.Raycast(new Vector2(this.floorCheck.position.x, body.position.y - 3f),body.up, 0.25f, UtilityManager.GetLevel().WallLayer);
			if (_hit.transform != null)
			{
				onFooting = true;
				Debug.DrawLine(new Vector2(this.floorCheck.position.x, body.position.y - 3f), new Vector2(this.floorCheck.position.x, body.position.y - 3f - 0.25f), Color.green);
			}
			else
			{
				Debug.DrawLine(new Vector2(this.floorCheck.position.x, body.position.y - 3f), new Vector2(this.floorCheck.position.x, body.position.y - 3f - 0.25f), Color.red);
			}

			// The obstacle ray starts at the body's height, at obstacleCheck's x, and reaches
			// detectWallDist.
			_hit = Physics2D.Raycast(new Vector2(this.obstacleCheck.position.x, body.position.y), body.up, this.detectWallDist, UtilityManager.GetLevel().WallLayer);
			if (onFooting && _hit.transform == null)
			{
				onFooting = true;
				Debug.DrawLine(new Vector2(this.obstacleCheck.position.x, body.position.y), new Vector2(this.obstacleCheck.position.x, body.position.y - this.detectWallDist), Color.green);
			}
			else
			{
				onFooting = false;
				Debug.DrawLine(new Vector2(this.obstacleCheck.position.x, body.position.y), new Vector2(this.obstacleCheck.position.x, body.position.y - this.detectWallDist), Color.red);
			}
			return onFooting;
		}
	}
}
