/*
 * Serializable group record pairing an inspector-set EnemyTypes value with a list of moving
 * entities; Init replaces the list with an empty one.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CavernEnemySquad {

    [SerializeField] private EnemyTypes squadType;
    private List<IMovingEntity> squad;

    public CavernEnemySquad() {
        squad = new List<IMovingEntity>();
    }

    public EnemyTypes SquadType { get { return squadType; } }
    public List<IMovingEntity> Squadron { get { return squad; } }

    public void Init() {
        squad = new List<IMovingEntity>();
    }
}
