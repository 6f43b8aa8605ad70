/// <summary>
/// Assigns a fixed integer to each food item as members of the nested EFoodData enum, grouped by a
/// shared name prefix with variant suffixes after it. Values start at 1 and skip many numbers, so
/// the integer, not the declaration position, identifies an item, and any int cast or stored from
/// this type depends on each value staying as written. Each member's trailing comment holds a
/// bracketed pair of two labels split by a bar; the same pairs repeat across groups, so only the
/// member name or value tells items apart.
/// </summary>
public static class FoodDataLabel
{
	/// <summary>
	/// No member has value 0, so default(EFoodData) and an unassigned field of this type hold a
	/// value that names no item; Enum.IsDefined returns false for it, as it does for any skipped
	/// number such as 7 or 15.
	/// </summary>
	public enum EFoodData
	{
        /// <summary>
        /// Members under one prefix mostly take consecutive values: this group runs 1 to 6, and the
        /// next prefix resumes at 8, leaving 7 unnamed.
        /// </summary>
        SUSHI_KUROMAGURO_AKAMI_001 = 1,		// < [赤身|アカミ]
		SUSHI_KUROMAGURO_CHUTORO_001 = 2,  // < [中トロ|チュートロ]
		SUSHI_KUROMAGURO_OHTORO_001 = 3,   // < [大トロ|オオトロ]
		SUSHI_KUROMAGURO_ABURI_001 = 4,    // < [炙り|アブリ]
		SUSHI_KUROMAGURO_TEKKA_001 = 5,    // < [ネギトロ|テッカマキ]
		SUSHI_KUROMAGURO_DUKE_001 = 6,     // < [カブト|カブト]
		SUSHI_KIHADA_001 = 8,              // < [マグロ赤身|キハタ]
		SUSHI_KIHADA_TEKKA_001 = 9,        // < [テッカ巻|テッカマキ]
		SUSHI_KIHADA_TSUNAMAYO_001 = 10,   // < [ツナマヨ|ツナマヨ]
		/// <summary>
		/// This group reuses the suffixes of the KUROMAGURO group with new values 11 to 14, so a
		/// suffix such as AKAMI never maps to one number by itself.
		/// </summary>
		SUSHI_MEBACHIMAGURO_AKAMI_001 = 11,     // < [赤身|アカミ]
		SUSHI_MEBACHIMAGURO_CHUTORO_001 = 12,   // < [中トロ|チュートロ]
		SUSHI_MEBACHIMAGURO_ABURI_001 = 13,     // < [炙り|アブリ]
		SUSHI_MEBACHIMAGURO_TEKKA_001 = 14,     // < [ネギトロ|テッカマキ]
		/// <summary>
		/// BINNAGA starts at 16, leaving 15 unnamed after the group above ends at 14.
		/// </summary>
		SUSHI_BINNAGA_BINTORO_001 = 16,         // < [ビントロ|ビントロ]
		SUSHI_BINNAGA_BINTORO_ABURI_001 = 17,   // < [炙りビントロ|ブリントロアブリ]
		SUSHI_BINNAGA_TSUNAMAYO_001 = 18,       // < [ツナマヨ|ツナマヨ]
		SUSHI_SABA_SHIME_001 = 19,              // < [締め|シメ]
		SUSHI_SABA_ABURI_001 = 20,              // < [炙り|アブリ]
		SUSHI_SABA_NAMA_001 = 21,               // < [生|ナマ]
		/// <summary>
		/// Gaps also occur inside a group: KATSUO is 22 and its TATAKI variant is 24, so casting 23
		/// gives an undefined value.
		/// </summary>
		SUSHI_KATSUO_001 = 22,                  // < [カツオ|カツオ]
		SUSHI_KATSUO_TATAKI_001 = 24,           // < [たたき|タタキ]
		/// <summary>
		/// MADAI, CHIDAI and KIDAI each take seven consecutive values (25 to 31, 32 to 38, 39 to
		/// 45) in the same suffix order, but KURODAI has six (46 to 51) with no KASUGO member, so a
		/// base-plus-suffix-offset formula would not hold across all four.
		/// </summary>
		SUSHI_MADAI_NAMA_001 = 25,              // < [生|ナマ]
		SUSHI_MADAI_SHIME_001 = 26,             // < [締め|シメ]
		SUSHI_MADAI_KONBUSIHIME_001 = 27,       // < [昆布締め|コンブシメ]
		SUSHI_MADAI_KAWASIMO_001 = 28,          // < [皮霜|カワシモ]
		SUSHI_MADAI_YAKISIMO_001 = 29,          // < [焼き霜|ヤキシモ]
		SUSHI_MADAI_SHIRAKO_001 = 30,           // < [白子|シラコ]
		SUSHI_MADAI_KASUGO_001 = 31,            // < [鹿子|カスゴ]
		SUSHI_CHIDAI_NAMA_001 = 32,             // < [生|ナマ]
		SUSHI_CHIDAI_SHIME_001 = 33,            // < [締め|シメ]
		SUSHI_CHIDAI_KONBUSIHIME_001 = 34,      // < [昆布締め|コンブシメ]
		SUSHI_CHIDAI_KAWASIMO_001 = 35,         // < [皮霜|カワシモ]
		SUSHI_CHIDAI_YAKISIMO_001 = 36,         // < [焼き霜|ヤキシモ]
		SUSHI_CHIDAI_SHIRAKO_001 = 37,          // < [白子|シラコ]
		SUSHI_CHIDAI_KASUGO_001 = 38,           // < [鹿子|カスゴ]
		SUSHI_KIDAI_NAMA_001 = 39,              // < [生|ナマ]
		SUSHI_KIDAI_SHIME_001 = 40,             // < [締め|シメ]
		SUSHI_KIDAI_KONBUSIHIME_001 = 41,       // < [昆布締め|コンブシメ]
		SUSHI_KIDAI_KAWASIMO_001 = 42,          // < [皮霜|カワシモ]
		SUSHI_KIDAI_YAKISIMO_001 = 43,          // < [焼き霜|ヤキシモ]
		SUSHI_KIDAI_SHIRAKO_001 = 44,           // < [シラコ|シラコ]
		SUSHI_KIDAI_KASUGO_001 = 45,            // < [カスゴ|カスゴ]
		SUSHI_KURODAI_NAMA_001 = 46,            // < [生|ナマ]
		SUSHI_KURODAI_SIHIME_001 = 47,          // < [締め|シメ]
		SUSHI_KURODAI_KONBUSIHIME_001 = 48,     // < [昆布締め|コンブシメ]
		SUSHI_KURODAI_KAWASIMO_001 = 49,        // < [皮霜|カワシモ]
		SUSHI_KURODAI_YAKISIMO_001 = 50,        // < [焼き霜|ヤキシモ]
		SUSHI_KURODAI_SHIRAKO_001 = 51,         // < [シラコ|シラコ]
		/// <summary>
		/// From here the gaps widen: 52, 54, 55 and 57, then SAKE at 60, so a value cannot be
		/// worked out by counting members.
		/// </summary>
		SUSHI_SALMON_001 = 52,                  // < [サーモン|サーモン]
		SUSHI_SALMON_ABURI_001 = 54,            // < [炙り|アブリ]
		SUSHI_SALMON_MAYO_001 = 55,             // < [マヨ|マヨ]
		SUSHI_SALMON_IKURA_001 = 57,            // < [サーモンイクラ|サーモンイクラ]
		SUSHI_SAKE_001 = 60,                    // < [鮭|サケ]
		SUSHI_SAKE_IKURA_001 = 61,              // < [サーモンイクラ|サーモンイクラ]
		SUSHI_AJI_NAMA_001 = 64,                // < [アジ|アジ]
		SUSHI_AJI_SIME_001 = 66,                // < [シメ|シメ]
		SUSHI_BURI_001 = 69,                    // < [ブリ|ブリ]
		SUSHI_HAMACHI_001 = 72,                 // < [ハマチ|ハマチ]
		SUSHI_KANPACHI_001 = 74,                // < [カンパチ|カンパチ]
		SUSHI_KONOSHIRO_001 = 77,               // < [コノシロ|コノシロ]
		SUSHI_NAKAZUMI_001 = 78,                // < [中妻|ナカズミ]
		SUSHI_KOHADA_001 = 79,                  // < [小肌|コハダ]
		SUSHI_SHINKO_001 = 80,                  // < [新子|シンコ]
		SUSHI_IWASHI_NAMA_001 = 81,             // < [生|ナマ]
		SUSHI_IWASHI_SIME_001 = 83,             // < [締め|シメ]
		SUSHI_HIRAME_001 = 85,                  // < [ヒラメ|ヒラメ]
		SUSHI_HIRAME_ENGAWA_001 = 86,           // < [縁側|エンガワ]
		SUSHI_HIRAME_KONBUSIME_001 = 87,        // < [昆布締め|コンブシメ]
		SUSHI_MAKOGAREI_001 = 88,               // < [真子|マコガレイ]
		SUSHI_MAKOGAREI_ENGAWA_001 = 89,        // < [縁側|エンガワ]
		SUSHI_ISHIGAREI_001 = 90,               // < [石|イシガレイ]
		SUSHI_ISHIGAREI_ENGAWA_001 = 91,        // < [縁側|エンガワ]
		SUSHI_HOSHIGAREI_001 = 92,              // < [星|ホシガレイ]
		SUSHI_HOSHIGAREI_ENGAWA_001 = 93,       // < [縁側|エンガワ]
		SUSHI_ANAGO_NI_001 = 94,                // < [煮|ニ]
		SUSHI_ANAGO_YAKI_001 = 95,              // < [焼き|ヤキ]
		SUSHI_SANMA_001 = 98,                   // < [サンマ|サンマ]
		SUSHI_SANMA_ABURI_001 = 100,            // < [炙り|アブリ]
		SUSHI_FUGU_001 = 101,                   // < [フグ|フグ]
		SUSHI_FUGU_YAKI_001 = 102,              // < [焼き|ヤキ]
		SUSHI_FUGU_SHIRAKO_001 = 104,           // < [白子|シラコ]
		SUSHI_ZUWAI_BOUMI_001 = 105,            // < [坊主|ボウズ]
		SUSHI_ZUWAI_NAMA_001 = 106,             // < [生|ナマ]
		SUSHI_ZUWAI_MISO_001 = 109,             // < [ミソ|ミソ]
		SUSHI_ZUWAI_SALAD_001 = 111,            // < [サラダ|サラダ]
		SUSHI_TARABA_BOUMI_001 = 114,           // < [坊主|ボウズ]
		SUSHI_TARABA_NAMA_001 = 115,            // < [生|ナマ]
		SUSHI_BOTANEBI_NAMA_001 = 118,          // < [生|ナマ]
		SUSHI_BOTANEBI_YAKI_001 = 120,          // < [焼き|ヤキ]
		SUSHI_AMAEBI_NAMA_001 = 121,            // < [生|ナマ]
		SUSHI_AMAEBI_NAMA_SOTOGO_001 = 122,     // < [生外子|ナマソトゴ]
		SUSHI_AMAEBI_EBIMAYO_001 = 124,         // < [えびみそ|エビミソ]
		SUSHI_KURUMAEBI_MUSHI_001 = 125,        // < [蒸し|ムシ]
		SUSHI_KURUMAEBI_NAMA_001 = 126,         // < [生|ナマ]
		SUSHI_KURUMAEBI_ABURI_001 = 127,        // < [炙り|アブリ]
		SUSHI_ISEEBI_MUSHI_001 = 128,           // < [蒸し|ムシ]
		SUSHI_ISEEBI_NAMA_001 = 129,            // < [生|ナマ]
		SUSHI_MADAKO_YUDE_001 = 130,            // < [茹で|ユデ]
		SUSHI_MADAKO_NAMA_001 = 131,            // < [生|ナマ]
		SUSHI_MIZUDAKO_YUDE_001 = 133,          // < [茹で|ユデ]
		SUSHI_MIZUDAKO_NAMA_001 = 134,          // < [生|ナマ]
		SUSHI_IIDAKO_YUDE_001 = 137,            // < [ユデ|ユデ]
		SUSHI_IIDAKO_TSUME_001 = 138,           // < [爪|ツメ]
		SUSHI_SURUMEIKA_001 = 140,              // < [スルメイカ|スルメイカ]
		SUSHI_SURUMEIKA_GESO_001 = 143,         // < [ゲソ|ゲソ]
		SUSHI_SURUMEIKA_SHIOKARA_001 = 144,     // < [塩辛|シオカラ]
		SUSHI_YARIIKA_001 = 145,                // < [ヤリイカ|ヤリイカ]
		SUSHI_YARIIKA_NITSUKE_001 = 146,        // < [煮付け|ニツケ]
		SUSHI_YARIIKA_ABURI_001 = 147,          // < [炙り|アブリ]
		SUSHI_HOTARUIKA_NAMA_001 = 150,         // < [生|ナマ]
		SUSHI_HOTARUIKA_YUDE_001 = 151,         // < [茹で|ユデ]
		SUSHI_MURASAKIUNI_001 = 153,            // < [ムラサキウニ|ムラサキウニ]
		SUSHI_MURASAKIUNI_MUSHI_001 = 154,      // < [蒸し|ムシ]
		SUSHI_MURASAKIUNI_JIKADUKE_001 = 156,   // < [直付け|ジカブケ]
		SUSHI_BAFUNUNI_001 = 157,               // < [バフンウニ|バフンウニ]
		SUSHI_BAFUNUNI_MUSHI_001 = 158,         // < [蒸し|ムシ]
		SUSHI_AKAUNI_001 = 160,                 // < [赤ウニ|アカウニ]
		SUSHI_AKAUNI_JIKADUKE_001 = 161,        // < [直付け|ジカブケ]
		SUSHI_HOTATE_KAIBASHIRA_001 = 163,      // < [貝柱|カイバシラ]
		SUSHI_HOTATE_MUSHI_001 = 164,           // < [蒸し|ムシ]
		SUSHI_HOTATE_NI_001 = 165,              // < [煮|ニ]
		SUSHI_HOKKIGAI_NAMA_001 = 167,          // < [生|ナマ]
		SUSHI_HOKKIGAI_YUDE_001 = 168,          // < [茹で|ユデ]
		SUSHI_AKAGAI_001 = 170,                 // < [赤貝|アカガイ]
		SUSHI_AKAGAI_HIMO_001 = 171,            // < [ヒモ|ヒモ]
		SUSHI_MIRUGAI_001 = 173,                // < [ミル貝|ミルガイ]
		SUSHI_MIRUGAI_NORIOBI_001 = 174,        // < [乗り|ノリ]
		SUSHI_MIRUGAI_NI_001 = 175,             // < [煮|ニ]
		SUSHI_MADAKAAWABI_MUSHI_001 = 176,      // < [蒸し|ムシ]
		SUSHI_EZOAWABI_NAMA_001 = 177,          // < [生|ナマ]
		SUSHI_EZOAWABI_MUSHI_001 = 178,         // < [蒸し|ムシ]
		SUSHI_EZOAWABI_NI_001 = 179,            // < [煮|ニ]
		SUSHI_EZOAWABI_KIMO_001 = 180,          // < [肝|キモ]
		SUSHI_KUROAWABI_NAMA_001 = 181,         // < [生|ナマ]
		SUSHI_KUROAWABI_MUSHI_001 = 182,        // < [蒸し|ムシ]
		SUSHI_KUROAWABI_NI_001 = 183,           // < [煮|ニ]
		/// <summary>
		/// The items from 184 to 204 follow the same scheme, with 188, 190, 191, 193, 194, 199,
		/// 200, 202 and 203 unnamed.
		/// </summary>
		SUSHI_TAMAGO_001 = 184,                 // < [卵|タマゴ]
		SUSHI_KANPYO_001 = 185,                 // < [かんぴょう|カンピョウ]
		SUSHI_KAPPA_001 = 186,                  // < [カッパ|カッパ]
		SUSHI_NATTO_001 = 187,                  // < [ナットウ|ナットウ]
		SUSHI_INARI_001 = 189,                  // < [稲荷|イナリ]
		SUSHI_ABOKADO_001 = 192,                // < [アボガド|アボガド]
		SUSHI_TAKUAN_001 = 195,                 // < [タクアン|タクアン]
		SUSHI_UMIBUDO_001 = 196,                // < [海ブドウ|ウミブドウ]
		SUSHI_TAKENOKO_001 = 197,               // < [タケノコ|タケノコ]
		SUSHI_MATSUTAKE_001 = 198,              // < [松茸|マツタケ]
		SUSHI_SHIITAKE_001 = 201,               // < [椎茸|シイタケ]
		SUSHI_NEGI_001 = 204,                   // < [タマネギ|タマネギ]
		/// <summary>
		/// Members with the BOSS_ prefix take 205 to 217 here, with 212 unnamed, plus 237 declared
		/// further down.
		/// </summary>
		SUSHI_BOSS_DAIOUIKA_001 = 205,          // < [ダイオウイカ|ダイオウイカ]
		SUSHI_BOSS_DAIOUIKA_GESO_001 = 206,     // < [ゲソ|ゲソ]
		SUSHI_BOSS_DAIOUIKA_ABURI_001 = 207,    // < [炙り|ゲソアブリ]
		SUSHI_BOSS_MEKAZIKI_AKAMI_001 = 208,    // < [赤身|アカミ]
		SUSHI_BOSS_MEKAZIKI_CHUTORO_001 = 209,  // < [中トロ|チュートロ]
		SUSHI_BOSS_MEKAZIKI_OHTORO_001 = 210,   // < [大トロ|オオトロ]
		SUSHI_BOSS_TAKAASHIGANI_MUSHI_001 = 211, // < [蒸し|ムシ]
		/// <summary>
		/// At 237 this is the largest value, yet it is declared between 211 and 213, so declaration
		/// order differs from numeric order; Enum.GetValues returns members sorted by value and
		/// lists it last, after 236.
		/// </summary>
		SUSHI_BOSS_TAKAASHIGANI_MISO_001 = 237, // < [味噌|ミソ]
		SUSHI_BOSS_SYAKOGAI_KIMO_001 = 213,     // < [肝|キモ]
		SUSHI_BOSS_SYAKOGAI_KAIBASHIRA_001 = 214, // < [貝柱|カイバシラ]
		SUSHI_BOSS_SYAKOGAI_HIMO_001 = 215,     // < [ヒモ|ヒモ]
		SUSHI_BOSS_LOBSTER_MUSHI_001 = 216,     // < [蒸し|ムシ]
		SUSHI_BOSS_LOBSTER_YUDE_001 = 217,      // < [茹で|ユデ]
		/// <summary>
		/// 236 follows a jump from 217, leaving 218 to 235 unnamed. A member added after this line
		/// without an explicit value would get 237 by C#'s previous-plus-one rule, the same value
		/// as the TAKAASHIGANI MISO member, and the compiler accepts the duplicate without error.
		/// </summary>
		SUSHI_MAYO_CORN_001 = 236,              // < [マヨコーン|マヨコーン]
		}
}
