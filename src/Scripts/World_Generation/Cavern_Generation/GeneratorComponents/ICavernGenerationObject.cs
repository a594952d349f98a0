/*
 * Lets cavern generation code reach the GameObject of an implementing component.
 */
using UnityEngine;

public interface ICavernGenerationObject {
	GameObject gameObject { get; }
}
