/// <summary>
/// Map goods, named by the map shop and the black hole boss toggles.
/// </summary>
public enum ShopItem_Map {
	NULL,
	CentaruiMap,
	CalypsoMap,
	LokiMap,
	GanymedeMap,
	NoMap
}
