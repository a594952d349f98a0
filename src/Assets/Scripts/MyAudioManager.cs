using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class MyAudioManager : MonoBehaviour {
    /// <summary>
    /// Set by the first enabled manager; Start reads the clips and music source through it.
    /// </summary>
    public static MyAudioManager instance = null;

    //music clip for fadeIn
    public AnimationClip fadeClip;

    public AudioSource gameMusic;

    public bool loopMusic = false;
    private float loopStartTime;
    private float loopStopTime;

    //AUDIO CLIP HOLDERS

    //player sounds
    public AudioClip playerDashDown;          // dash down
    public AudioClip playerDashDownHit;       // dash down hit
    public AudioClip playerDashUp;            // dash up
    public AudioClip playerDashSide;		    // dash to the side
    public AudioClip playerHit;               // taking damage
    public AudioClip playerDeath;             // player dies
    public AudioClip playerBounce;            // dash bounce
    public AudioClip playerStunBreakOut;      // smash stun enemy
    public AudioClip playerStun;              // get stunned anim
    public AudioClip playerBuddyShot;         // buddy fires at enemy

    // UI sounds
    public AudioClip UIBoostGain1;            // gainign boost 1/4, 2/4, 3/4
    public AudioClip UIBoostGain2;            // gainign boost 1/4, 2/4, 3/4
    public AudioClip UIBoostGain3;            // gainign boost 1/4, 2/4, 3/4
    public AudioClip UIBoostGain4;            // gainign boost 4/4 = boost
    public AudioClip UIHealthGain1;           // gaining hp 
    public AudioClip UIHealthGain2;           // gaining hp 
    public AudioClip UIHealthGain3;           // gaining hp with virus powerup
    public AudioClip UUbronzeStar;            // bronze star slam
    public AudioClip UIsilverStar;            // silver star slam
    public AudioClip UIgoldStar;              // gold star slam

    public AudioClip UIBuddyDialogue1;        // GOOD JOB
    public AudioClip UIBuddyDialogue2;        // WHOA!
    public AudioClip UIBuddyDialogue3;        // HELLO?
    public AudioClip UIBuddyDialogue4;        // PHEW
 
    public AudioClip UIDiverDialogue1;        // wow
    public AudioClip UIDiverDialogue2;        // WOW!
    public AudioClip UIDiverDialogue3;        // YES!!!
    public AudioClip UIDiverDialogue4;        // whoosh

    public AudioClip UIbutton1;               // general button use
    public AudioClip UIbutton2;               // general button use
    public AudioClip UIbutton3;               // general button use

    public AudioClip UIloseOutro;               // level over / lose screen
    public AudioClip UIstartIntro;              // level start / gameplay starts
    public AudioClip UIwinOutro;                //  WIN screen
    public AudioClip UImenuSlideIn;             //  menus slide on
    public AudioClip UImenuSlideOut;            //  menus slide off

    public AudioClip UIstamp;


    // minecart sounds
    public AudioClip oreHit0;
    public AudioClip oreHit1;
    public AudioClip oreHit2;
    public AudioClip oreHit3;
    public AudioClip oreHit4;

    // object sound effects
    public AudioClip flameJet;
    public AudioClip eggBreak;
    public AudioClip fireball;
    public AudioClip fireballExploding;
    public AudioClip geysir;
    public AudioClip lava;
    public AudioClip stoneBreaking;
    public AudioClip waterEnterExit;
    public AudioClip webBreaking;
    public AudioClip windTransition;
    public AudioClip laser;

    // dynamite
    public AudioClip BombSizzle;
    public AudioClip BombExplosion;

    // switches, portals, shovels
    public AudioClip GravitySwitch;
    public AudioClip BlackholeTeleporter;

    // boost dash bounce
    public AudioClip BounceDash;

    // crushers
    public AudioClip MechCrushShove;
    public AudioClip AlienCrushShove;

    // eggs
    public AudioClip EggBounce;

    // Common enemy audio
    public AudioClip enemyHit;              //enemy gets hit, currently also the monkey attack
    public AudioClip enemyDeath;            // generic death
	public AudioClip enemyChargin;       // charging, currently charging is too different for enemies to have a shared sound
	public AudioClip enemyShot;             // for all enemies with bubbly shots

    // flying enemy audio
    public AudioClip enemyFlyingDeath;      // sand moths
	public AudioClip enemyFlyingFlapping;   // sand moths

    // swim enemy audio
    public AudioClip enemySwimming;         // piranha, pufferfish

    // squid enemy audio
    public AudioClip enemyWallWalking;      // squid
    public AudioClip enemyWallDeath;        // squid

    //spider queen audio
    public AudioClip spiderQueenRoar;
    public AudioClip SpiderQueenLaser;
    public AudioClip spiderQueenWalking;
    public AudioClip spiderQueenJump;
    public AudioClip spiderQueenGettingHit;
    public AudioClip spiderQueenDeath;

    // archon eel audio
    public AudioClip archonEelBiting;
    public AudioClip archonEelDeath;
    public AudioClip archonEelGettingHit;
    public AudioClip archonEelMoving;
    public AudioClip archonEelRoar;

    public AudioClip eelWall;     //Electric eel fence and Electric Eel lasers

    // jellyfish
    public AudioClip jellyfishBounce;

    // whale sounds
    public AudioClip whaleHuff;
    public AudioClip whalePuff;
    public AudioClip whaleSqueeze;
    public AudioClip waterJet;

    //loki sounds
    public AudioClip LokiRoar;
    public AudioClip LokiHurt;
    public AudioClip LokiAttack;

    //soundtrack
    public AudioClip song_planet1Default;
    public AudioClip song_planet2Default;
    public AudioClip song_planet3Default;
    public AudioClip song_planet4Default;
    public AudioClip song_planet5Default;
    public AudioClip song_CC1;
    public AudioClip song_Red1;
    public AudioClip song_TWWP1;

    /// <summary>
    /// Unity runs OnEnable before Start, so instance is already assigned when the clip is chosen
    /// here.
    /// </summary>
    void Start()
    {
        // Keeps music loudness independent of AudioListener.volume.
        gameMusic.ignoreListenerVolume = true;

        // The stored preference is a song name, matched below against ShopItem_Song member names,
        // so renaming a member stops a saved choice from matching.
        string nextLevelSong = StashToggle.RetrievePlayerSkinPref(StashSkinType.Music, false);

        if (nextLevelSong == ShopItem_Song.Planet1Song.ToString())
        {
            instance.gameMusic.clip = instance.song_planet1Default;
            // Loop points are seconds within this clip; the same pair is repeated in the dive
            // branch, so change both together.
            loopStartTime = 27.84f;
            loopStopTime = 81.6f;

        }
        else if (nextLevelSong == ShopItem_Song.Planet2Song.ToString())
        {
            instance.gameMusic.clip = instance.song_planet2Default;
            loopStartTime = 33.39f;
            loopStopTime = 93.91f;

        }
        else if (nextLevelSong == ShopItem_Song.Planet3Song.ToString())
        {
            instance.gameMusic.clip = instance.song_planet3Default;
            loopStartTime = 47.99f;
            loopStopTime = 93.69f;

        }
        else if (nextLevelSong == ShopItem_Song.CC1.ToString())
        {
            instance.gameMusic.clip = instance.song_CC1;
            loopStartTime = 6.608f;
            loopStopTime = 76.41f;

        }
        else if (nextLevelSong == ShopItem_Song.TWWP1.ToString())
        {
            instance.gameMusic.clip = instance.song_TWWP1;
            loopStartTime = 10.68f;
            loopStopTime = 117.31f;

        }
        else if (nextLevelSong == ShopItem_Song.Red1.ToString())
        {
            instance.gameMusic.clip = instance.song_Red1;
            loopStartTime = 10.88f;
            loopStopTime = 112.49f;

        }
        else
        {
            // No matching song preference: dives pick music by dive parameter, other levels keep
            // whatever clip gameMusic already holds.
            if (UtilityManager.GetLevel().blackHoleDive)
            {
                int diveParam = BlackholeSelectionsWrapper.GetDiveParameter();
                
                // 1 and 2 select planet 2 and planet 3 music; any other value falls back to planet
                // 1.
                if (diveParam == 1)
                {
                    instance.gameMusic.clip = instance.song_planet2Default;
                    loopStartTime = 33.39f;
                    loopStopTime = 93.91f;

                }
                else if (diveParam == 2)
                {
                    instance.gameMusic.clip = instance.song_planet3Default;
                    loopStartTime = 47.99f;
                    loopStopTime = 93.69f;

                }
                else
                {
                    instance.gameMusic.clip = instance.song_planet1Default;
                    loopStartTime = 27.84f;
                    loopStopTime = 81.6f;

                }
            }
            else
            {
                // LevelCameraScript.instance must already be set when this Start runs, or this
                // line throws.
                loopStartTime = LevelCameraScript.instance.musicLoopStart;
                loopStopTime = LevelCameraScript.instance.musicLoopStop;
            }
        }

    }

	/// <summary>
	/// Wraps playback by hand instead of using AudioSource.loop, so the part before loopStartTime
	/// plays only once.
	/// </summary>
	void Update ()
	{
        // loopStopTime must be greater than loopStartTime, or the jump lands past the stop and
        // repeats every frame.
        if(gameMusic.time >= loopStopTime)
        {
            // Carries the overshoot into the loop so no audio is skipped; e.g. time 81.65 with
            // stop 81.6 resumes at 27.84 + 0.05 = 27.89.
            float val = Mathf.Abs(gameMusic.time - loopStopTime);

            gameMusic.time = loopStartTime + val;
        }
	}

    /// <summary>
    /// Keeps one manager across scene loads; later copies remove only this component, not their
    /// GameObject.
    /// </summary>
    void OnEnable()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
            // Passing the component still keeps its whole GameObject alive when scenes change.
            DontDestroyOnLoad(this);
        }
        //If instance already exists:
        else
            Destroy(this);
    }
}
