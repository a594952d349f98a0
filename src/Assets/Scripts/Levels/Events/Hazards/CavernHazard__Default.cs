using UnityEngine;

/// <summary>
/// Requirements: level, biomeObject and cavernDepth are being tracked and synced by the overseeing manager
/// </summary>
public class CavernHazard__Default : CavernHazard {
}
