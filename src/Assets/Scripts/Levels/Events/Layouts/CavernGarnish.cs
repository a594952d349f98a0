/*
 * Decoration sprite object. Awake caches its transform and renderer. Init places it and may give
 * it a random rotation. Refresh swaps in a random sprite from the biome's decoration list of
 * matching size.
 */
using UnityEngine;

public class CavernGarnish : MonoBehaviour {
    public enum GarnishSize {
        small,
        medium,
        large
    }
    
    private Transform tr;
    public Transform Tr {
        get { return tr; }
    }
    
    [SerializeField]
    private SpriteRenderer spriteRend;

    [SerializeField]
    private GarnishSize size;
    public GarnishSize Size {
        get { return size; }
    }
    
    [SerializeField]
    private bool rotatable;
    
    // Use this for initialization
    void Awake() {
        spriteRend = GetComponent<SpriteRenderer>();
        
        tr = transform;
    }
    
    public void Init(Vector3 pos) {
        tr.localPosition = pos;
        
        if (rotatable) {
            // Random.Range with int bounds gives 0 to 359, so rotations are whole degrees.
            tr.rotation = Quaternion.Euler(0,0, Mathf.CeilToInt(Random.Range(0, 360)));
        }

        if (spriteRend == null) {
            spriteRend = GetComponent<SpriteRenderer>();
        }
    }
    
    public void Refresh(Biome biome) {

        if (spriteRend == null) {
            spriteRend = GetComponent<SpriteRenderer>();
        }

        if (size == GarnishSize.small) {
            // Only the sprite is copied from a randomly picked tileset decoration; this object's
            // size and rotation flag stay as they are.
            spriteRend.sprite = biome.BiomeTileset.biomeDecorationSmall[Random.Range(0, biome.BiomeTileset.biomeDecorationSmall.Count)].spriteRend.sprite;
        } else if (size == GarnishSize.medium) {
            spriteRend.sprite = biome.BiomeTileset.biomeDecorationMedium[Random.Range(0, biome.BiomeTileset.biomeDecorationMedium.Count)].spriteRend.sprite;
        } else  {
            spriteRend.sprite = biome.BiomeTileset.biomeDecorationLarge[Random.Range(0, biome.BiomeTileset.biomeDecorationLarge.Count)].spriteRend.sprite;
        }
        
        if (rotatable) {
            tr.rotation = Quaternion.Euler(0,0, Mathf.CeilToInt(Random.Range(0, 360)));
        }
    }
}
