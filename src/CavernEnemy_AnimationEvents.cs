/*
 * Forwards animation events from a child object to the parent CavernEnemy: death, attack and idle.
 * The escape attack goes to a MovementTrait_BottomPursuit in the parents and is skipped when none
 * exists.
 */
using UnityEngine;

public class CavernEnemy_AnimationEvents : MonoBehaviour {

    protected CavernEnemy owner;
    protected BaseCavernGeneratorComponent generator;
    protected MovementTrait_BottomPursuit pursuitBottom;

    public virtual void Awake() {
        owner = transform.GetComponentInParent<CavernEnemy>();
        pursuitBottom = GetComponentInParent<MovementTrait_BottomPursuit>();

        if (owner != null)
            generator = owner.Generator;
    }

    public void OnDeath() {
        owner.DeathCallback();
    }

    public void OnAttack() {
        owner.Attack.Attack();
    }

    public void OnEscapeAttack() {
        if(pursuitBottom != null)
            pursuitBottom.escapeAttack.Attack();
    }

    public void OnIdle() {
        owner.Idle();
    }
}
