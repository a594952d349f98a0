/*
 * Builds a rectangular hazard block below the newest wall row when set up, sized by random width
 * and height ranges that scale with fallen distance. AssignWaterTrait picks the anchor, spawns a
 * wrapper and initialises its HazardTrait. It then clears any tiles left inside the wrapper and
 * asks CreateTiles to assemble a nine-piece frame: centre, four edges and four corners. Each
 * piece's tiled renderer is resized to its scale. The block's height also lengthens the activation
 * cooldown, so taller blocks keep the hazard away for longer.
 */
using UnityEngine;

/// <summary>
/// Requirements: level, biomeObject and cavernDepth are being tracked and synced by the overseeing manager
/// </summary>
public class CavernHazard_SubTerrain : CavernHazard {
    private enum PlacementType {
        Free,
        Center
    }

    [SerializeField]
    private PlacementType placement;

    [SerializeField]
    private string storageKeyAddition = string.Empty;

    HazardTrait currentWater;

    [SerializeField]
    private float xAdjust = -.5f;

    [SerializeField]
    private float yAdjust = -.5f;

    BoxCollider2D hazardTrigger;

    /// <summary>
    /// A block 6 tall on a base cooldown of 40 yields 46.
    /// </summary>
    public override int ActivationCooldown {
        get {
            return (int)(base.ActivationCooldown + currentHeight);
        }
    }

    int timer;

    int curTerrainLength;

    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat tileIntensityMinX;

    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat tileIntensityMaxX;

    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat tileIntensityMinY;

    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat tileIntensityMaxY;

    [SerializeField]
    private Transform wallWrapper;

    [SerializeField]
    private Transform wallCenterTile;

    [SerializeField]
    private Transform wallLeftTile;

    [SerializeField]
    private Transform wallRightTile;

    [SerializeField]
    private Transform wallTopTile;

    [SerializeField]
    private Transform wallBottomTile;

    [SerializeField]
    private Transform wallTopLeftTile;

    [SerializeField]
    private Transform wallTopRightTile;

    [SerializeField]
    private Transform wallBottomLeftTile;

    [SerializeField]
    private Transform wallBottomRightTile;

    float currentWidth;

    float currentHeight;

    float currentOffsetX;

    float currentOffsetY;

    float newWidth;

    float newHeight;

    float newOffX;

    float newOffY;

    [SerializeField]
    private int preloudAmount_center;

    [SerializeField]
    private int preloudAmount_edge;

    private int tileWidth;

    public override void Setup(LevelRow row, ComponentConfig config) {
        base.Setup(row, config);

        curTerrainLength = 0;

        currentWater = AssignWaterTrait();
        
        // Set after AssignWaterTrait has switched it on, so Setup ends with the hazard not
        // running.
        isRunning = false;
    }

    public override void Cleanup() {
        base.Cleanup();

        if (currentWater != null) {
            currentWater = null;
        }
    }
    
    private HazardTrait AssignWaterTrait() {

        // assign the timer and catch the corresponding block
        timer = UnityEngine.Random.Range(tileIntensityMinY.CalculatedValue(ActivationDistance, level.Player.DistanceFallen), tileIntensityMaxY.CalculatedValue(ActivationDistance, level.Player.DistanceFallen));

        // if this is meant to be a center water tile, we assign the xAnchor as the center
        if (placement == PlacementType.Center) {
            // Centre placement uses the middle lane, e.g. 7 lanes gives lane 3 by integer
            // division; free placement takes a random open slot of the newest wall.
            xAnchor = BaseLevelManager.CalculatedLane(level.totalLanes / 2);
        } else {
            xAnchor = level.layoutManager.LatestWall.RandomOpenSlot().x;
        }
        
        //  Start the Generation Process
        isRunning = true;
        
        // Integer Random.Range excludes the maximum, so a range of 4 to 8 gives widths 4 through
        // 7.
        tileWidth = UnityEngine.Random.Range(tileIntensityMinX.CalculatedValue(ActivationDistance, level.Player.DistanceFallen), tileIntensityMaxX.CalculatedValue(ActivationDistance, level.Player.DistanceFallen));
        currentWidth = tileWidth;
        
        currentHeight = timer;

        // Half the height is subtracted so the block's top edge sits at the wall row, e.g. height
        // 6 centres it 3 units lower.
        yAnchor = level.layoutManager.LatestWall.RowYPos - (currentHeight / 2);
        
        // create our vector
        Vector3 pos = new Vector3(xAnchor, yAnchor, -1);

        Transform baseObj = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTileWrapper, pos, wallWrapper, true);

        HazardTrait water = baseObj.GetComponent<HazardTrait>();
        water.Init(currentWidth - 1, currentHeight);

        // A reused wrapper keeps child containers from earlier use; their old tiles are detached
        // and deactivated before a new frame is built.
        if (baseObj.childCount > 0) {
            bool finish = false;
            
            for (int i = 0; i < baseObj.childCount; i++) {
                Transform child = baseObj.GetChild(i);
                
                if (child != null) {
                    int j = 0;
                    // Each detached grandchild leaves child, so index 0 always names the next one
                    // and the loop ends when none are left.
                    while (child.childCount > 0 && child.GetChild(j) != null) {
                        Transform grandChild = child.GetChild(j);
                        
                        // take our component off it's parent
                        grandChild.parent = null;

                        // make the tile dormant again
                        grandChild.gameObject.SetActive(false);
                    }
                }
            
                // Only the first child container is rebuilt as the frame; later children are just
                // emptied.
                if (!finish) {
                    Transform newTerrain = CreateTiles((int)currentWidth, (int)currentHeight, child);
                
                    newTerrain.transform.parent = baseObj;
                    newTerrain.transform.localPosition = Vector3.zero;
                    newTerrain.transform.localScale = new Vector3(1,1,1);

                    finish = true;
                }
            }
        } else {

            // A fresh wrapper with no children gets a newly created container instead.
            Transform newTerrain = CreateTiles((int)currentWidth, (int)currentHeight);

            newTerrain.transform.parent = baseObj;
            newTerrain.transform.localPosition = Vector3.zero;
            newTerrain.transform.localScale = new Vector3(1,1,1);
        }

        return water;
    }
    
    /// <summary>
    /// Lays out the nine pieces while the container is at the world origin with no parent, so the
    /// world positions set below equal positions relative to the container.
    /// </summary>
    private Transform CreateTiles(int width, int height, Transform _gameObj = null) {

        GameObject emptyBlock = null;

        if (_gameObj != null) {
            emptyBlock = _gameObj.gameObject;
            emptyBlock.transform.parent = null;

            emptyBlock.transform.position = Vector3.zero;
            emptyBlock.transform.localScale = new Vector3(1,1,1);
        } else {
            emptyBlock = new GameObject();
        }

        // spawn our center tile
        Transform _centerBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_Center.ToString() + storageKeyAddition, Vector3.zero, wallCenterTile, true);
        // Each piece is fetched under its type name plus storageKeyAddition, so variants with
        // different suffixes are spawned separately.
        Transform _topBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_Top.ToString() + storageKeyAddition, Vector3.zero, wallTopTile, true);
        Transform _bottomBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_Bottom.ToString() + storageKeyAddition, Vector3.zero, wallBottomTile, true);
        Transform _leftBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_Left.ToString() + storageKeyAddition, Vector3.zero, wallLeftTile, true);
        Transform _rightBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_Right.ToString() + storageKeyAddition, Vector3.zero, wallRightTile, true);
        Transform _topLeftBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_TopLeft.ToString() + storageKeyAddition, Vector3.zero, wallTopLeftTile, true);
        Transform _topRightBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_TopRight.ToString() + storageKeyAddition, Vector3.zero, wallTopRightTile, true);
        Transform _bottomLeftBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_BottomLeft.ToString() + storageKeyAddition, Vector3.zero, wallBottomLeftTile, true);
        Transform _bottomRightBlock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WaterTile_BottomRight.ToString() + storageKeyAddition, Vector3.zero, wallBottomRightTile, true);
        
        _centerBlock.transform.parent = emptyBlock.transform;
        
        _topBlock.parent = emptyBlock.transform;
        _bottomBlock.parent = emptyBlock.transform;
        _leftBlock.parent = emptyBlock.transform;
        _rightBlock.parent = emptyBlock.transform;
        _topLeftBlock.parent = emptyBlock.transform;
        _topRightBlock.parent = emptyBlock.transform;
        _bottomLeftBlock.parent = emptyBlock.transform;
        _bottomRightBlock.parent = emptyBlock.transform;

        // Edges and centre span the inner size, two less than the full width or height, leaving
        // one unit at each end for a corner.
        float _width = width - 2;
        float _xOffset = xAdjust;
        // Even sizes use the adjust value and odd sizes use 0, then 0.1 is added. Width 6 gives
        // -0.4, so the left edge goes to -3.4 and the right edge to 3.4. Height 5 gives 0.1, so
        // the top goes to 1.9 and the bottom to -1.9.
        if (width % 2 != 0) {
            _xOffset = 0;
        }
        float _yOffset = yAdjust;
        if (height % 2 != 0) {
            _yOffset = 0;
        }

        _xOffset += .1f;
        _yOffset += .1f;

        _centerBlock.position = Vector3.zero;
        _centerBlock.localScale = new Vector3(_width, height - 2);

        // Height/2 is integer division, so height 5 gives 2 and -5/2 gives -2.
        _topBlock.position = new Vector3(0, (height/2) - _yOffset);
        _topBlock.localScale = new Vector3(_width, 1);

        _bottomBlock.position = new Vector3(0, (-height/2) + _yOffset);
        _bottomBlock.localScale = new Vector3(_width, 1);

        _leftBlock.localScale = new Vector3(1, height - 2);
        _leftBlock.position = new Vector3((-width/2) + _xOffset, 0);

        _topLeftBlock.position = new Vector3((-width/2) + _xOffset, (height/2) - _yOffset);
        // Corners are scaled to 1.25 rather than 1, so they slightly overlap the edges next to
        // them.
        _topLeftBlock.localScale = new Vector3(1.25f, 1.25f, 1.25f);

        _bottomLeftBlock.position = new Vector3((-width/2) + _xOffset, (-height/2) + _yOffset);
        _bottomLeftBlock.localScale = new Vector3(1.25f, 1.25f, 1.25f);

        _rightBlock.localScale = new Vector3(1, height - 2);
        _rightBlock.position = new Vector3((width/2) - _xOffset, 0);

        _topRightBlock.position = new Vector3((width/2) - _xOffset, (height/2) - _yOffset);
        _topRightBlock.localScale = new Vector3(1.25f, 1.25f, 1.25f);

        _bottomRightBlock.position = new Vector3((width/2) - _xOffset, (-height/2) + _yOffset);
        _bottomRightBlock.localScale = new Vector3(1.25f, 1.25f, 1.25f);

        TiledSpriteRenderer[] renderers = emptyBlock.GetComponentsInChildren<TiledSpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++) {
            
            // Each renderer sits under a piece and is reset to that piece's scale, then centred on
            // it.
            renderers[i].Reset(renderers[i].transform.parent.localScale);
            renderers[i].transform.localPosition = Vector3.zero;
        }

        emptyBlock.transform.localPosition = Vector3.zero;
        
        return emptyBlock.transform;
    }
}
