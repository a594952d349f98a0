/*
 * Receives animation events by method name and forwards each to the assigned boss, so idle, rock
 * impact and laser impact or cleanup timing comes from the animation clips.
 */
using UnityEngine;

public class CavernBoss_AnimationEvents : MonoBehaviour {
    public CavernBoss_SpiderQueen boss;

	public void IdleState()
    {
        boss.AnimEvent_Idle();
    }

    public void RockAttackImpact()
    {
        boss.Distant_RockAttack_Impact();
    }

    public void StraightLaserImpact()
    {
        boss.Close_StraightLaser_Impact();
    }

    public void StraightLaserCleanup()
    {
        boss.Close_StraightLaser_Exit();
    }

    public void DebugStatemtent(string msg)
    {
        Debug.LogError(msg);
    }
}
