public enum ShopItem_Map {
	NULL,
	NoMap,
	CentaruiMap,
	CalypsoMap,
	LokiMap,
	GanymedeMap
}
