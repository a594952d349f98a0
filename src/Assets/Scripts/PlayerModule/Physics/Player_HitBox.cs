/*
 * Each frame, casts two short downward rays from the bottom corners of the player's box collider
 * against the level's wall layer. If either ray hits, the player bounces when super-bounce or the
 * BouncyBall mod is active, and is knocked up otherwise; any WallPusherBehavior above a hit
 * collider is told to retract. Init must run first, because Update and both wall checks read the
 * player it stores. Static events let other scripts subscribe to hit, attack, kill and stun
 * notifications.
 */
using UnityEngine;

public class Player_HitBox : MonoBehaviour
{	

	/// <summary>
	/// The direction argument defaults to Unspecified when a raiser doesn't know which side the hit
	/// came from.
	/// </summary>
	public delegate void PlayerHit(Collision2D coll, DamagingTrait.DamageDirection dir = DamagingTrait.DamageDirection.Unspecified);
	public static event PlayerHit OnPlayerHit;
	
	public delegate void BounceHit();
	
	public delegate void AttackHit();
	public static event AttackHit OnAttackHit;
	
	public delegate void EnemyKilled();
	public static event EnemyKilled OnEnemyKilled;
	
	public delegate void StunHit(Collision2D hit, DamagingTrait.DamageDirection dir = DamagingTrait.DamageDirection.Unspecified);
	public static event StunHit OnStunHit;
		
	private Player player;
	private Collider2D collide;
	
	
	public BoxCollider2D boxCollider;
	
	public AudioSource pickupAudio;
	public AudioSource batHitSound;
	
	/// <summary>
	/// Length in world units of each downward wall ray; sideWallCheckRange is the length of the
	/// horizontal rays in CheckSideWalls.
	/// </summary>
	public float wallCheckRange = 0.5f;
	private float sideWallCheckRange = 1.0f;
	
	/// <summary>
	/// Stores the player and enables the collider. Activate is private, so after Deactivate this is
	/// the only way in this class to turn the collider back on.
	/// </summary>
	public void Init(Player _player){
		player = _player;
		
		Activate();
	}

	// Activation is just for abilities where the player should be un-hittable for periods of time
	private void Activate(){
		collider2D.enabled = true;
	}
	public void Deactivate(){
		collider2D.enabled = false;
	}

	private void Update(){
		if(CheckWalls()){
			// The state checks keep Bounce or HitUp from being restarted on every frame while the
			// rays keep touching the same wall.
			if(player.superBounce || player.EquippedMod == Stash_ModName.BouncyBall){
				// if the player is near a wall while having bouncing mode active, they will bounce off of it
				if(player.State != Player.PlayerState.Bounce){
					player.Bounce();
				}
			}else{
				if(player.State != Player.PlayerState.HitUp){
					player.HitUp(true);
				}
			}
		}
	}
	
	private bool CheckWalls(){
		bool wallBelow = false;
		
		// The collider's center and size are both multiplied by 8, so the box is scaled uniformly.
		// Example: wrapper at (10,20), center (0,-0.5) and size (1,2) give center (10,16),
		// bottom-left (6,8) and bottom-right (14,8).
		Vector2 center = player.Wrapper.position + new Vector3(boxCollider.center.x,boxCollider.center.y,0) * 8f;
		
		Vector2 bl = new Vector2(center.x - (boxCollider.size.x/2)*8,center.y - (boxCollider.size.y/2)*8);
		Vector2 br = new Vector2(center.x + (boxCollider.size.x/2)*8,center.y - (boxCollider.size.y/2)*8);

		// Both rays are always cast, so a pusher under either corner retracts. The result is true
		// if at least one of them hits.
		RaycastHit2D ray = Physics2D.Raycast(bl,-Vector2.up,wallCheckRange,UtilityManager.GetLevel().WallLayer);		

		if(ray.transform != null){
			wallBelow = true;
			WallPusherBehavior pusher = ray.transform.GetComponentInParent<WallPusherBehavior>();
			if(pusher != null)
				pusher.Retract();
			
			// The red (hit) and blue (miss) lines only show in the editor's scene view.
			Debug.DrawLine(bl,bl + (-Vector2.up * wallCheckRange),Color.red);
		}else{
			Debug.DrawLine(bl,bl + (-Vector2.up * wallCheckRange),Color.blue);
		}
		
		ray = Physics2D.Raycast(br,-Vector2.up,wallCheckRange,UtilityManager.GetLevel().WallLayer);		
		if(ray.transform != null){
			wallBelow = true;
			WallPusherBehavior pusher = ray.transform.GetComponentInParent<WallPusherBehavior>();
			if(pusher != null)
				pusher.Retract();
			
			Debug.DrawLine(br,br + (-Vector2.up * wallCheckRange),Color.red);
		}else{
			Debug.DrawLine(br,br + (-Vector2.up * wallCheckRange),Color.blue);
		}
		
		
		
		return wallBelow;
	}

	/// <summary>
	/// Returns 0 for no wall, 1 for a wall on the left and 2 for one on the right. The right ray is
	/// tested last, so 2 wins when both hit. Ray origins sit a quarter of the scaled height below
	/// center; with the example above that is y = 12.
	/// </summary>
	private int CheckSideWalls(){
		int dir = 0;
		
		Vector2 center = player.Wrapper.position + new Vector3(boxCollider.center.x, boxCollider.center.y, 0) * 8f;

		Vector2 tl = new Vector2(center.x - (boxCollider.size.x/2)*8,center.y - (boxCollider.size.y/2)*4);
		Vector2 tr = new Vector2(center.x + (boxCollider.size.x/2)*8,center.y - (boxCollider.size.y/2)*4);

		RaycastHit2D ray = Physics2D.Raycast(tl,-Vector2.right,sideWallCheckRange,UtilityManager.GetLevel().WallLayer);		
		if(ray){
			dir=1;
			Debug.DrawLine(tl,tl + (-Vector2.right * sideWallCheckRange),Color.red);
		}else{
			Debug.DrawLine(tl,tl + (-Vector2.right * sideWallCheckRange),Color.blue);
		}
		
		ray = Physics2D.Raycast(tr,Vector2.right,sideWallCheckRange,UtilityManager.GetLevel().WallLayer);		
		if(ray){
			dir=2;
			Debug.DrawLine(tr,tr + Vector2.right * sideWallCheckRange, Color.red);
		}else{
			Debug.DrawLine(tr,tr + Vector2.right * sideWallCheckRange, Color.blue);
		}
		
		return dir;
	}
}
