/// <summary>
/// Stage object identifiers, numbered contiguously from 1 to 91. Each comment reads as
/// type_area_detail.
/// </summary>
public static class MapGimmickID
{
	public enum MAP_GIMMICK_ID
	{
		/// <summary>
		/// BREAK members are breakable objects, BARRICADE members block the way, and DROPITEM
		/// members are pickups. Within each kind, the area is given by the member name and its
		/// comment.
		/// </summary>
		eGIMMICK_COMMON_BREAK_WOODENBOX = 1,	// 破壊オブジェクト_草原_木箱
		eGIMMICK_WATER_SLOW_SAND = 2,	// 沼_沼地_沈み砂
		eGIMMICK_FIRE_CRACK_ROCK = 3,	// 亀裂岩_火山_地割れ床
		eGIMMICK_FIRE_DAMAGE_LAVA = 4,	// 溶岩_火山_溶岩だまり
		/// <summary>
		/// Members 5 and 90 carry the same comment text but are separate values. The member name is
		/// what tells them apart.
		/// </summary>
		eGIMMICK_FIRE_FALL_LAVA = 5,	// ラベル_火山_溶岩だまり
		eGIMMICK_ICE_CRACK_ICE = 6,	// 氷_氷山_ヒビ入り氷床
		eGIMMICK_ICE_FALL_HAIL = 7,	// 雹(ひょう)_氷山_雹が降る
		eGIMMICK_ICE_SLIP_ICE = 8,	// 表面凍結_氷山_薄氷床＆薄氷堆積物
		eGIMMICK_ICE_SLOW_SNOW = 9,	// 雪_氷山_雪原
		eGIMMICK_COMMON_BREAK_ABOKADO = 10,	// 破壊オブジェクト_草原_アボカド
		eGIMMICK_COMMON_BREAK_INARI = 11,	// 破壊オブジェクト_草原_イナリ
		eGIMMICK_COMMON_BREAK_KANPYOU = 12,	// 破壊オブジェクト_草原_カンピョウ
		eGIMMICK_COMMON_BREAK_MATSUTAKE = 13,	// 破壊オブジェクト_草原_マツタケ
		eGIMMICK_COMMON_BREAK_NATTOU = 14,	// 破壊オブジェクト_草原_ナットウ
		eGIMMICK_COMMON_BREAK_NAGI = 15,	// 破壊オブジェクト_草原_ナギ
		eGIMMICK_COMMON_BREAK_SHIITAKE = 16,	// 破壊オブジェクト_草原_シイタケ
		eGIMMICK_COMMON_BREAK_TAKENOKO = 17,	// 破壊オブジェクト_草原_タケノコ
		eGIMMICK_COMMON_BREAK_TAKUAN = 18,	// 破壊オブジェクト_草原_タクアン
		eGIMMICK_COMMON_BREAK_TORINOSU = 19,	// 破壊オブジェクト_草原_トリノス
		eGIMMICK_COMMON_BREAK_TOUMOROKOSHI = 20,	// 破壊オブジェクト_草原_トウモロコシ
		eGIMMICK_COMMON_BREAK_UMIBUDOU = 21,	// 破壊オブジェクト_草原_海ブドウ
		eGIMMICK_COMMON_BREAK_KYUURI = 22,	// 破壊オブジェクト_草原_キュウリ
		eGIMMICK_BARRICADE_ROCK = 23,	// バリケード_草原_岩
		eGIMMICK_BARRICADE_TREE = 24,	// バリケード_草原_木
		eGIMMICK_BARRICADE_SAND = 25,	// バリケード_砂漠_砂
		eGIMMICK_BARRICADE_MACHINE = 26,	// バリケード_鉄鋼船_機械
		eGIMMICK_BARRICADE_LAVA = 27,	// バリケード_火山_溶岩
		eGIMMICK_BARRICADE_ICE = 28,	// バリケード_氷山_氷
		eGIMMICK_BARRICADE_BUSH = 29,	// バリケード_ジャングル_茂み
		eGIMMICK_FOREST_SLOW_SWAMP = 30,	// 沼_由緒ある林_毒沼
		eGIMMICK_FOREST_DAMAGE_POISON = 31,	// 毒_由緒ある林_毒沼
		eGIMMICK_FOREST_CRACK_WOOD = 32,	// 腐敗床_由緒ある林_腐敗床
		eGIMMICK_IRON_DAMAGE_BURN = 33,	// 火_鉄鋼船_大火
		eGIMMICK_IRON_DAMAGE_ELECTRIC = 34,	// 電気_鉄鋼船_剥き出しの回路
		eGIMMICK_IRON_FALL_BOLT = 35,	// がらくた_大海原・鉄鋼船_ガラクタ
		eGIMMICK_IRON_CRACK_RUSTY = 36,	// 風化床_大海原/鉄鋼船_風化床
		eGIMMICK_IRON_SLIP_OIL = 37,	// 油_大海原・鉄鋼船_床面の油
		eGIMMICK_ROCK_FALL_ROCK = 38,	// 石_神殿_落ちてくる
		eGIMMICK_WATER_FALL_COCONUT = 39,	// ココナッツ_ジャングル/大海原_ココナッツ
		eGIMMICK_ROCK_CRACK_ROCK = 40,	// 亀裂床_神殿_クラック床
		/// <summary>
		/// The ATK members, from 41 to 50, are attack objects grouped by element in their comments.
		/// </summary>
		eGIMMICK_ATK_STONE = 41,	// 石_岩石系_石
		eGIMMICK_ATK_NORMAL = 42,	// ノーマル_一般系_断食
		eGIMMICK_ATK_BONEFISH = 43,	// 骨魚_水中系_骨
		eGIMMICK_ATK_BUBBLE = 44,	// 泡_水中系_泡
		eGIMMICK_ATK_FIRE = 45,	// 炎_火炎系_炎
		eGIMMICK_ATK_ICE = 46,	// 氷_氷雪系_氷
		eGIMMICK_ATK_INK = 47,	// 墨_水中系_墨
		eGIMMICK_ATK_NEEDLE = 48,	// 針化_いざなぎ新参_針
		eGIMMICK_ATK_PEARL = 49,	// 真珠_水中系_真珠
		eGIMMICK_ATK_THUNDER = 50,	// 静電気_黄河新参_静電気の塊
		eGIMMICK_SKULL = 51,	// どくろ_警告_どくろ
		eGIMMICK_BARRICADE_STONE = 52,	// バリケード_岩/溶岩_石
		eGIMMICK_BARRICADE_GREEN = 53,	// バリケード_森_緑
		eGIMMICK_BARRICADE_DESERT = 54,	// バリケード_大氷原_砂
		eGIMMICK_BARRICADE_SNOW = 55,	// バリケード_大氷原_雪・氷雪
		eGIMMICK_DROPITEM_EGG = 56,	// ドロップアイテム_草原_卵
		eGIMMICK_DROPITEM_KANPYOU = 57,	// ドロップアイテム_草原_カンピョウ
		eGIMMICK_DROPITEM_KYUURI = 58,	// ドロップアイテム_草原_キュウリ
		eGIMMICK_DROPITEM_NATTOU = 59,	// ドロップアイテム_草原_ナットウ
		eGIMMICK_DROPITEM_INARI = 60,	// ドロップアイテム_草原_イナリ
		eGIMMICK_DROPITEM_ABOKADO = 61,	// ドロップアイテム_草原_アボカド
		eGIMMICK_DROPITEM_TAKUAN = 62,	// ドロップアイテム_草原_タクアン
		eGIMMICK_DROPITEM_UMIBUDOU = 63,	// ドロップアイテム_草原_ウミブドウ
		eGIMMICK_DROPITEM_TAKENOKO = 64,	// ドロップアイテム_草原_タケノコ
		eGIMMICK_DROPITEM_MATSUTAKE = 65,	// ドロップアイテム_草原_マツタケ
		eGIMMICK_DROPITEM_SHIITAKE = 66,	// ドロップアイテム_草原_シイタケ
		eGIMMICK_DROPITEM_NEGI = 67,	// ドロップアイテム_草原_タマネギ
		eGIMMICK_DROPITEM_TOUMOROKOSHI = 68,	// ドロップアイテム_草原_トウモロコシ
		/// <summary>
		/// NORMAL and RARE are shared across areas. The POTION members come in three sizes: S = 71,
		/// M = 72 and L = 73.
		/// </summary>
		eGIMMICK_DROPITEM_NORMAL = 69,	// ドロップアイテム_共通_NORMAL
		eGIMMICK_DROPITEM_RARE = 70,	// ドロップアイテム_共通_RARE
		eGIMMICK_DROPITEM_POTION_S = 71,	// ドロップアイテム_共通_金のリンゴ小
		eGIMMICK_DROPITEM_POTION_M = 72,	// ドロップアイテム_共通_金のリンゴ中
		eGIMMICK_DROPITEM_POTION_L = 73,	// ドロップアイテム_共通_金のリンゴ大
		/// <summary>
		/// Members 74 to 83 are area variants of earlier breakable objects. They were added after
		/// the originals rather than placed beside them, so the numeric order does not group
		/// objects by kind.
		/// </summary>
		eGIMMICK_COMMON_BREAK_NEGI_SAND = 74,	// 破壊オブジェクト_砂漠_ネギ
		eGIMMICK_COMMON_BREAK_NEGI_DESART = 75,	// 破壊オブジェクト_草原_ネギ
		eGIMMICK_COMMON_BREAK_TAKUAN_SAND = 76,	// 破壊オブジェクト_砂漠_タクアン
		eGIMMICK_COMMON_BREAK_TAKUAN_SNOW = 77,	// 破壊オブジェクト_草原_タクアン
		eGIMMICK_COMMON_BREAK_TORINOSU_FOREST = 78,	// 森_トリノス
		eGIMMICK_COMMON_BREAK_TORINOSU_GREEN = 79,	// 緑_トリノス
		eGIMMICK_COMMON_BREAK_TORINOSU_STONE = 80,	// 岩_トリノス
		eGIMMICK_COMMON_BREAK_TORINOSU_ROCK = 81,	// 石_トリノス
		eGIMMICK_COMMON_BREAK_TORINOSU_IRON = 82,	// 鉄_トリノス
		eGIMMICK_COMMON_BREAK_TORINOSU_FIRE = 83,	// 火_トリノス
		/// <summary>
		/// The EXP members, from 84 to 87, go from least to most experience. 87 is the area-task
		/// variant of the medium amount.
		/// </summary>
		eGIMMICK_DROPITEM_EXP_01 = 84,	// ドロップアイテム_経験値_少
		eGIMMICK_DROPITEM_EXP_02 = 85,	// ドロップアイテム_経験値_中
		eGIMMICK_DROPITEM_EXP_03 = 86,	// ドロップアイテム_経験値_多
		eGIMMICK_DROPITEM_EXP_04 = 87,	// ドロップアイテム_経験値_エリア課題_中
		eGIMMICK_DROPITEM_EGG_IRON = 88,	// ドロップアイテム_大海原_卵
		eGIMMICK_DROPITEM_EGG_FIRE = 89,	// ドロップアイテム_火山_卵
		eGIMMICK_ATK_FALL_LAVA = 90,	// ラベル_火山_溶岩だまり
		/// <summary>
		/// The highest value is 91. A new member must take an unused number, since the compiler
		/// accepts a duplicate value without any warning.
		/// </summary>
		eGIMMICK_STONE_CRACK_STONE = 91,	// ひび岩_鉱山/高台_ひび岩

	}
}
