/*
 * Spawns one water-block hazard on setup and parents it to the main camera, so it stays in view as
 * the camera moves; Cleanup detaches and deactivates it. HazardType reads the type from that
 * block's HazardTrait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Requirements: level, biomeObject and cavernDepth are being tracked and synced by the overseeing manager
/// </summary>
public class CavernHazard_PermanentHazard : CavernHazard {

    HazardTrait currentWater;

    public BiomeHazardType HazardType {
        get { 
            // Falls back to Normal when no block is held, as before Setup or after Cleanup.
            if (currentWater != null) {
                return currentWater.Type;
            }

            return BiomeHazardType.Normal;
        }
    }

    BoxCollider2D hazardTrigger;

    int timer;
    
    int curTerrainLength;
    
    [SerializeField]
    private Transform waterBlock;

    bool following = false;

    protected override IEnumerator EventBehaviour() {
        yield break;
    }

    public override void Setup(LevelRow row, ComponentConfig config) {
        
        base.Setup(row, config);

        //  Start the Generation Process
        isRunning = true;

        curTerrainLength = 0;

        currentWater = AssignWaterBlock();
    }
    
    public override void Cleanup() {
        base.Cleanup();

        if (currentWater != null) {
            currentWater.transform.parent = null;
            currentWater.gameObject.SetActive(false);
            currentWater = null;
        }
    }
    
    private HazardTrait AssignWaterBlock() {

        following = false;
        
        // extract our vector
        Vector3 pos = new Vector3(UtilityManager.GetPlayer().transform.position.x, level.layoutManager.LatestWall.RowYPos, 1);

        // Placed at the player's x and the latest wall row first, but the camera reparenting below
        // resets it to the camera's origin.
        Transform baseObj = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_Block, pos, waterBlock);

        HazardTrait water = baseObj.GetComponent<HazardTrait>();
        water.transform.parent = Camera.main.transform;

        water.transform.localPosition = Vector3.zero;

        hazardTrigger = water.GetComponent<BoxCollider2D>();

        return water;
    }
}
