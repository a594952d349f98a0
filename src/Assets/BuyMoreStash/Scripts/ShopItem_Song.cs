/// <summary>
/// Song goods, named by the music shop, the song stash and the black hole menu.
/// </summary>
public enum ShopItem_Song {
	NULL,
	NoSong,
	Planet1Song,
	Planet2Song,
	Planet3Song,
	Red1,
	TWWP1,
	CC1
}
