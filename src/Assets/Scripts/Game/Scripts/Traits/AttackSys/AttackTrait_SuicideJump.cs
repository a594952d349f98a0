/*
 * Makes an enemy leap sideways across lanes once it has seen its target for willToLiveCountdown
 * seconds, or once it cannot move. During the leap it fires jumpSecondaryAttack each time it
 * passes a lane boundary. TargetSighted starts the countdown, and CanAttack and AttackBehaviour
 * test it the same way. The leap advances in physics steps until a wall is hit, which deals 100
 * damage to the owner. If neither condition holds, the turn goes to secondaryAttack when that
 * attack is ready.
 */
using UnityEngine;
using System.Collections;

public class AttackTrait_SuicideJump : AttackTrait
{
	[SerializeField]
	private float willToLiveCountdown;
	[SerializeField]
	private float jumpSpeed;
	[SerializeField]
	private int jumpFireRate;
	[SerializeField]
	private Transform wallCheckTransform;

	[SerializeField]
	private AttackTrait secondaryAttack;

	[SerializeField]
	private AttackTrait jumpSecondaryAttack;

	private float willToLiveCountdownTimer;


	public override void Awake()
	{
		base.Awake();
		this.attackCooldownTimer = Time.time + this.attackCooldown;
	}

	private void Audio()
	{
		// Spider3 and Shrimp1 play the same shot sound, and other enemy types play none.
		if (this.owner != null)
		{
			if (this.owner.EnemyType == EnemyTypes.Spider3)
			{
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.enemyShot);
			}
			else if (this.owner.EnemyType == EnemyTypes.Shrimp1)
			{
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.enemyShot);
			}
		}
	}

	public override IEnumerator AttackBehaviour()
	{
		if (this.owner.TargetSighted)
		{
			if (this.willToLiveCountdownTimer < Time.time || !this.owner.Movement.CanMove)
			{
				this.attackActive = true;
				this.owner.CharAnim.SetTrigger("Jump");

				// The first shot lane is jumpFireRate lanes ahead in the facing direction. For
				// example, from lane 2 with a step of 1 facing right, the first target is lane 3.
				int targetLane = this.owner.CurrentLane;
				float speed = this.jumpSpeed;
				if (this.owner.FacingRight)
				{
					targetLane += this.jumpFireRate;
				}
				else
				{
					speed *= -1f;
					targetLane -= this.jumpFireRate;
				}

				bool wallDetected = false;
				// In practice the loop ends only through the break on a wall hit, since
				// wallDetected becomes true only just before that break.
				while (wallDetected == false || this.owner.CharRenderer.isVisible == false)
				{
					// The wall check casts 2 units along negative x from wallCheckTransform,
					// whichever way the owner faces.
					if (Physics2D.RaycastAll(this.wallCheckTransform.position, -Vector3.right, 2.0f, UtilityManager.GetLevel().WallLayer).Length > 0)
					{
						wallDetected = true;
						this.owner.DealDamage (100, false, false, false, false, false, false, false);
						break;
					}

					float firePoint = BaseLevelManager.CalculatedLane(targetLane);
					if (this.owner.FacingRight)
					{
						// After crossing a lane's x position the owner fires and moves the target
						// one step further, so lanes 3, 4, 5 are each fired on once.
						if (this.owner.Wrapper.position.x > firePoint)
						{
							this.Attack();
							this.Audio();
							targetLane += this.jumpFireRate;
						}
					}
					else
					{
						if (this.owner.Wrapper.position.x < firePoint)
						{
							this.Attack();
							this.Audio();
							targetLane -= this.jumpFireRate;
						}
					}

					// The owner moves by jumpSpeed times the frame's deltaTime along x and keeps
					// its y, moved through the rigidbody once per fixed update.
					float xPos = this.owner.Wrapper.position.x + Time.deltaTime * speed;
					float yPos = this.owner.Wrapper.position.y;
					this.owner.Rigid.MovePosition(new Vector2(xPos, yPos));
					yield return new WaitForFixedUpdate();
				}

				this.attackCooldownTimer = Time.time + this.attackCooldown;
				yield break;
			}
		}

		if (this.secondaryAttack != null && this.secondaryAttack.CanAttack)
		{
			// Waits for the secondary attack's whole coroutine before this one sets its own
			// cooldown.
			yield return StartCoroutine(this.secondaryAttack.AttackBehaviour());
		}
		else
		{
			yield return null;
		}
		this.attackCooldownTimer = Time.time + this.attackCooldown;
	}

	public override void TargetSighted()
	{
		// Each sighting pushes the leap time further out, so a target seen again and again keeps
		// delaying the leap.
		this.willToLiveCountdownTimer = Time.time + this.willToLiveCountdown;
	}

	public override void Attack()
	{
		if (this.jumpSecondaryAttack != null)
		{
			this.jumpSecondaryAttack.Attack();
		}
	}

	public override bool CanAttack
	{
		get
		{
			if (this.owner.TargetSighted)
			{
				// Keep these conditions in step with AttackBehaviour, which repeats them to choose
				// between leaping and using the secondary attack.
				if (this.willToLiveCountdownTimer < Time.time || !this.owner.Movement.CanMove)
				{
					return true;
				}
				else if (this.secondaryAttack != null && this.secondaryAttack.CanAttack)
				{
					return true;
				}
			}
			return false;
		}
	}
}
