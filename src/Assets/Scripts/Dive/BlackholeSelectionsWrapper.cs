/*
 * Stores the black hole dive settings in PlayerPrefs: which biomes and bosses are on, the chosen
 * song, and five generation frequencies. BlackholeSelection toggles write through the static
 * SetDiveParameter overloads, and the static getters read the values back. Awake copies the stored
 * values into the toggles and sliders. The biome and boss getters default to on, but report off
 * when SurfaceButtons.HasPlanet says the owning planet is missing. Sliders run from 0 to 1, and
 * the stored frequencies use the genRangeMin..genRangeMax scale.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class BlackholeSelectionsWrapper : MonoBehaviour
{
    /// <summary>
    /// These bounds set the frequency scale. Loading maps a stored frequency from this range onto
    /// 0..1, and saving maps a slider value back onto it.
    /// </summary>
    const float genRangeMin = 0.25f;
    const float genRangeMax = 4.0f;

    public BlackholeSelection[] centBiomeToggles;
    public BlackholeSelection[] calBiomeToggles;
    public BlackholeSelection[] lokiBiomeToggles;
    /// <summary>
    /// Holds all biome toggles in the order Centauri, Calypso, Loki. LockLastBiomeToggle uses that
    /// order to pick which toggle to lock.
    /// </summary>
    List<BlackholeSelection> biomes;
    public BlackholeSelection[] bossToggles;
    public BlackholeSelection[] musicToggles;

    public Scrollbar enemyGenSlider;
    public Scrollbar hazardGenSlider;
    public Scrollbar eventGenSlider;
    public Scrollbar biomeGenSlider;
    public Scrollbar bossGenSlider;
    public Text enemyGenText;
    public Text hazardGenText;
    public Text eventGenText;
    public Text biomeGenText;
    public Text bossGenText;

    void Awake()
    {
        SetPlanetChoices();
        SetBossChoices();
        SetMusicChoice();
        SetGenerationSliders();

        // This list is built after the Set* calls. A LockLastBiomeToggle call made before this
        // line finds it null and builds the same list itself.
        biomes = new List<BlackholeSelection>();
        biomes.AddRange(centBiomeToggles);
        biomes.AddRange(calBiomeToggles);
        biomes.AddRange(lokiBiomeToggles);
    }

    void SetPlanetChoices()
    {
        //Centauri Biomes
        for (int i = 0; i < centBiomeToggles.Length; ++i)
        {
            // Centauri biomes keep whatever interactable state the scene gave them. Only their
            // on/off state is loaded.
            centBiomeToggles[i].toggle.isOn = GetDiveParameter(centBiomeToggles[i].biomeType);
        }

        //Calypso Biomes
        if (SurfaceButtons.HasPlanet(ShopItem_Map.CalypsoMap))
        {
            for (int i = 0; i < calBiomeToggles.Length; ++i)
            {
                calBiomeToggles[i].toggle.interactable = true;
                calBiomeToggles[i].toggle.isOn = GetDiveParameter(calBiomeToggles[i].biomeType);
            }
        }
        else
        {
            // When Calypso is not owned, its biomes are shown off and cannot be changed. The
            // stored preference itself is not touched here.
            for (int i = 0; i < calBiomeToggles.Length; ++i)
            {
                calBiomeToggles[i].toggle.isOn = false;
                calBiomeToggles[i].toggle.interactable = false;
            }
        }

        //Loki Biomes
        if (SurfaceButtons.HasPlanet(ShopItem_Map.LokiMap))
        {
            for (int i = 0; i < lokiBiomeToggles.Length; ++i)
            {
                lokiBiomeToggles[i].toggle.interactable = true;
                lokiBiomeToggles[i].toggle.isOn = GetDiveParameter(lokiBiomeToggles[i].biomeType);
            }
        }
        else
        {
            for (int i = 0; i < lokiBiomeToggles.Length; ++i)
            {
                lokiBiomeToggles[i].toggle.isOn = false;
                lokiBiomeToggles[i].toggle.interactable = false;
            }
        }
    }

    void SetBossChoices()
    {
        for (int i = 0; i < bossToggles.Length; ++i)
        {
            // The Centauri boss is offered unconditionally. Every other boss needs its planet to
            // be owned.
            if (bossToggles[i].bossType == ShopItem_Map.CentaruiMap
                 || SurfaceButtons.HasPlanet(bossToggles[i].bossType))
            {
                bossToggles[i].toggle.interactable = true;
                bossToggles[i].toggle.isOn = GetDiveParameter(bossToggles[i].bossType);

            }
            else
            {
                bossToggles[i].toggle.interactable = false;
                bossToggles[i].toggle.isOn = false;
            }
        }
    }

    void SetMusicChoice()
    {
        // The stored song index is used directly as an array index. musicToggles therefore needs
        // an entry at every value SetDiveParameter(int) can store, which is 0 through 2.
        musicToggles[GetDiveParameter()].toggle.isOn = true;
    }

    void SetGenerationSliders()
    {
        enemyGenSlider.value = UtilityManager.Map(GetEnemyFrequency(), genRangeMin, genRangeMax, 0.0f, 1.0f);
        hazardGenSlider.value = UtilityManager.Map(GetHazardFrequency(), genRangeMin, genRangeMax, 0.0f, 1.0f);
        eventGenSlider.value = UtilityManager.Map(GetEventFrequency(), genRangeMin, genRangeMax, 0.0f, 1.0f);
        biomeGenSlider.value = UtilityManager.Map(GetBiomeFrequency(), genRangeMin, genRangeMax, 0.0f, 1.0f);
        bossGenSlider.value = UtilityManager.Map(GetBossFrequency(), genRangeMin, genRangeMax, 0.0f, 1.0f);
    }

    public static void SetDiveParameter(BiomeType biomeType, bool active)
    {
        PlayerPrefs.SetInt("BlackHole_BiomePref_" + biomeType, (active ? 1 : 0));
    }

    /// <summary>
    /// Keeps at least one biome selected. First it sets each toggle interactable only if its biome
    /// is unlocked, which also re-enables a toggle locked by an earlier call. Then it finds the
    /// first toggle that is on. If no later toggle is on, that one is made non-interactable.
    /// Example: only Calypso_Reef on gives that toggle interactable false. Turning on any other
    /// biome makes notokay false, so nothing is locked. With every toggle off, lastToggle stays
    /// null and nothing is locked.
    /// </summary>
    public void LockLastBiomeToggle()
    {
        if (biomes == null)
        {
            biomes = new List<BlackholeSelection>();
            biomes.AddRange(centBiomeToggles);
            biomes.AddRange(calBiomeToggles);
            biomes.AddRange(lokiBiomeToggles);
        }

        Toggle lastToggle = null;
        bool notokay = true;

        for (int i = 0; i < biomes.Count; ++i)
        {
            // This runs before the lock check, so the last locked toggle is always decided from
            // freshly reset interactable states.
            biomes[i].toggle.interactable = BiomeUnlocked(biomes[i].biomeType) ? true : false;

            if (lastToggle == null)
            {
                if (biomes[i].toggle.isOn)
                {
                    lastToggle = biomes[i].toggle;
                }
            }
            else if(biomes[i].toggle.isOn)
            {
                notokay = false;
            }
        }

        if(notokay && lastToggle != null)
        {
            lastToggle.interactable = false;
        }
    }

    /// <summary>
    /// The incoming 0..1 slider value is remapped onto genRangeMin..genRangeMax before it is shown
    /// and saved. The label and PlayerPrefs therefore always hold the frequency scale, never the
    /// raw slider position.
    /// </summary>
    public void AdjustGeneration_Enemy(float val)
    {
        val = UtilityManager.Map(val, 0.0f, 1.0f, genRangeMin, genRangeMax);
        // The "n2" format shows two decimal places using the current culture's separators; for
        // example, 0.25 shows as "0.25".
        enemyGenText.text  = val.ToString("n2");
        SetEnemyFrequency(val);
    }

    public void AdjustGeneration_Hazard(float val)
    {
        val = UtilityManager.Map(val, 0.0f, 1.0f, genRangeMin, genRangeMax);
        hazardGenText.text = val.ToString("n2");
        SetHazardFrequency(val);
    }

    public void AdjustGeneration_Event(float val)
    {
        val = UtilityManager.Map(val, 0.0f, 1.0f, genRangeMin, genRangeMax);
        eventGenText.text  = val.ToString("n2");
        SetEventFrequency(val);
    }

    public void AdjustGeneration_Biome(float val)
    {
        val = UtilityManager.Map(val, 0.0f, 1.0f, genRangeMin, genRangeMax);
        biomeGenText.text  = val.ToString("n2");
        SetBiomeFrequency(val);
    }

    public void AdjustGeneration_Boss(float val)
    {
        val = UtilityManager.Map(val, 0.0f, 1.0f, genRangeMin, genRangeMax);
        bossGenText.text  = val.ToString("n2");
        SetBossFrequency(val);
    }

    /// <summary>
    /// The key is the prefix plus the enum member's name, for example
    /// "BlackHole_BiomePref_Calypso_Sand". A missing key counts as on, and any stored number other
    /// than 1 counts as off. An on value is then also checked against BiomeUnlocked.
    /// </summary>
    public static bool GetDiveParameter(BiomeType biomeType)
    {
        bool toggled = (PlayerPrefs.GetInt("BlackHole_BiomePref_" + biomeType, 1) == 1 ? true : false);

        if (toggled)
        {
            toggled = BiomeUnlocked(biomeType);
        }

        return toggled;
    }

    /// <summary>
    /// Only the three Calypso and three Loki biomes can be locked. Every other biome type,
    /// including any Centauri one, always counts as unlocked.
    /// </summary>
    static bool BiomeUnlocked(BiomeType biomeType)
    {
        bool unlocked = true;

        if (biomeType == BiomeType.Calypso_Sand
            || biomeType == BiomeType.Calypso_Reef
            || biomeType == BiomeType.Calypso_Deep)
        {
            if (!SurfaceButtons.HasPlanet(ShopItem_Map.CalypsoMap))
            {
                unlocked = false;
            }
        }
        else if (biomeType == BiomeType.Loki_Crater
            || biomeType == BiomeType.Loki_Space
            || biomeType == BiomeType.Loki_Station)
        {
            if (!SurfaceButtons.HasPlanet(ShopItem_Map.LokiMap))
            {
                unlocked = false;
            }
        }

        return unlocked;
    }

    public static void SetDiveParameter(ShopItem_Map bossType, bool active)
    {
        PlayerPrefs.SetInt("BlackHole_BossPref_" + bossType, (active ? 1 : 0));
    }

    /// <summary>
    /// Works like the biome getter: a missing key counts as on, and a missing planet forces off.
    /// CentaruiMap is exempt from the planet check, matching SetBossChoices.
    /// </summary>
    public static bool GetDiveParameter(ShopItem_Map bossType)
    {
        bool toggled = (PlayerPrefs.GetInt("BlackHole_BossPref_" + bossType, 1) == 1 ? true : false);

        if (bossType != ShopItem_Map.CentaruiMap && !SurfaceButtons.HasPlanet(bossType))
        {
            toggled = false;
        }

        return toggled;
    }

    public static void SetDiveParameter(int num)
    {
        // The clamp keeps the stored index within 0..2, which SetMusicChoice relies on. For
        // example, 5 is saved as 2 and -1 as 0.
        PlayerPrefs.SetInt("BlackHole_SongPref", Mathf.Clamp(num, 0, 2));
    }

    public static int GetDiveParameter()
    {
        // Defaults to index 0 when no song has been saved.
        return PlayerPrefs.GetInt("BlackHole_SongPref", 0);
    }

    public void SetEnemyFrequency(float val)
    {
        PlayerPrefs.SetFloat("BlackHole_EnemyGenPref", val);
    }

    /// <summary>
    /// Every frequency getter defaults to 1.0 when no value is stored. The getters are static so
    /// they can be read without an instance, while the setters need one.
    /// </summary>
    public static float GetEnemyFrequency()
    {
        return PlayerPrefs.GetFloat("BlackHole_EnemyGenPref", 1.0f);
    }

    public void SetHazardFrequency(float val)
    {
        PlayerPrefs.SetFloat("BlackHole_HazardGenPref", val);
    }

    public static float GetHazardFrequency()
    {
        return PlayerPrefs.GetFloat("BlackHole_HazardGenPref", 1.0f);
    }

    public void SetEventFrequency(float val)
    {
        PlayerPrefs.SetFloat("BlackHole_EventGenPref", val);
    }

    public static float GetEventFrequency()
    {
        return PlayerPrefs.GetFloat("BlackHole_EventGenPref", 1.0f);
    }

    public void SetBiomeFrequency(float val)
    {
        PlayerPrefs.SetFloat("BlackHole_BiomeGenPref", val);
    }

    public static float GetBiomeFrequency()
    {
        return PlayerPrefs.GetFloat("BlackHole_BiomeGenPref", 1.0f);
    }

    public void SetBossFrequency(float val)
    {
        PlayerPrefs.SetFloat("BlackHole_BossGenPref", val);
    }

    public static float GetBossFrequency()
    {
        return PlayerPrefs.GetFloat("BlackHole_BossGenPref", 1.0f);
    }
}
