using UnityEngine;

// A sprite repeated across an area instead of stretched over it.
public class TiledSpriteRenderer : MonoBehaviour {

	// Covers an area of the given scale with whole tiles: the sprite itself keeps its own size.
	public void Reset (Vector3 scale) {
		// A zero axis keeps 1 rather than dividing by zero; a scale of 4 gives 0.25.
		transform.localScale = new Vector3(scale.x != 0f ? 1f / scale.x : 1f, scale.y != 0f ? 1f / scale.y : 1f, 1f);
		SpriteRenderer tiles = GetComponent<SpriteRenderer>();
		tiles.drawMode = SpriteDrawMode.Tiled;
		tiles.size = new Vector2(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
	}
}
