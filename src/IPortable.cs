/*
 * Contract for moving an object to a point and lane by teleport.
 */
using UnityEngine;

public interface IPortable {
	bool Teleported { get; set; }
	bool IgnoreTeleport { get; }
	void Teleport(Vector3 dest, int lane, bool spotTeleport = true, bool isLeft = false);
}
