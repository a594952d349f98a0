using System.Collections;
using UnityEngine;

/// <summary>
/// Requirements: level, biomeObject and cavernDepth are being tracked and synced by the overseeing manager
/// </summary>
public abstract class CavernHazard : CavernEvent {
    
    public BiomeHazardType hazardType;

    protected float xAnchor;

    protected float yAnchor;

    protected override IEnumerator EventBehaviour() {
        yield break;
    }

    public override void Setup(LevelRow row, ComponentConfig config) {
        
        // Set before base.Setup so the flag is already true while the base setup runs.
        isHazard = true;

        base.Setup(row, config);

        //  Start the Generation Process
        isRunning = true;
    }

    public override bool Available
    {
        get {
            // make sure we have an entry for our hazard type
            if (!Biome.biomeHazardCooldowns.ContainsKey(base.name)) {
                // The first query registers a zero cooldown under this object's name, so the
                // lookup below never hits a missing key.
                Biome.biomeHazardCooldowns.Add(base.name, 0);
            }
            
            bool availabe = base.Available;
            
            // check initial activation requirement
            if (availabe && Biome.biomeHazardCooldowns[base.name] >= level.Player.DistanceFallen) {
                availabe = true;
            } else {
                availabe = false;
            }

            return availabe;
        }
    }
}
