/*
 * Holds one UI toggle's biome, boss or song choice and writes it to the saved dive preferences
 * whenever the toggle changes. Only a song toggle being switched on saves anything.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BlackholeSelection : MonoBehaviour
{
    public Toggle toggle;
    public BiomeType biomeType;
    public ShopItem_Map bossType;
    public ShopItem_Song songType;

    public void ToggleBiome(bool active)
    {
        BlackholeSelectionsWrapper.SetDiveParameter(biomeType, active);
    }

    public void ToggleBoss(bool active)
    {
        BlackholeSelectionsWrapper.SetDiveParameter(bossType, active);
    }

    public void ToggleMusic(bool active)
    {
        if (active)
        {
            // Planet2Song is saved as 1 and Planet3Song as 2. Any other song is saved as 0, the
            // same index the loader uses when nothing is stored.
            int num = 0;
            if (songType == ShopItem_Song.Planet2Song)
            { num = 1; }
            else if (songType == ShopItem_Song.Planet3Song)
            { num = 2; }

            BlackholeSelectionsWrapper.SetDiveParameter(num);
        }
    }
}
