/*
 * Bat animation event receiver: runs the base setup, caches the PursuerMovementTrait and has three
 * empty event hooks.
 */
using UnityEngine;

public class Bat_AnimationEvents : CavernEnemy_AnimationEvents {

    private PursuerMovementTrait pursuit;

    private void Awake() {
        base.Awake();
        pursuit = GetComponent<PursuerMovementTrait>();
    }

    public void SetAttackSpeed() {
    }

    private void Bat3DashStart() {
    }

    private void Bat3DashEnd() {
    }
}
