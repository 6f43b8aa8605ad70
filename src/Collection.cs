/// <summary>
/// Defines integer-coded enumerations and nothing else: there are no methods, fields or shared
/// state, so each member's numeric value is the whole contract. Collection, CustomerPlaceID,
/// ConditionID and DropFood are static classes that only hold enums, so those enums are named
/// through their class, while the remaining enums sit outside any class. Several enums start at 1
/// and have no member for 0, so a default-initialized variable of those types holds an unnamed
/// value. The others start at 0 with a none- or undefined-style member. Where values are implicit,
/// each member is one more than the one above, so inserting a line renumbers everything after it.
/// </summary>
public static class Collection
{
	/// <summary>
	/// Every member carries an explicit value, running from 1 to 53 with no gaps. Reordering lines
	/// therefore keeps values stable, but a new member needs its own number.
	/// </summary>
	public enum ENEMY
	{
		/// <summary>
		/// The undefined marker is 1, not 0, so default(ENEMY) is a bare 0 that matches no member,
		/// including this one.
		/// </summary>
		EN_UNDEFINE			= 1,
		/// <summary>
		/// EN_AJI_001 is 2 here, while the similarly named DropFood member eAJI is 13, so values
		/// can't be carried between the two enums by casting through int.
		/// </summary>
		EN_AJI_001		= 2,
		EN_ANAGO_001	= 3,
		EN_ISE_EBI_001	= 4,
		EN_AMA_EBI_001	= 5,
		EN_KURUMA_EBI_001	= 6,
		EN_BOTAN_EBI_001		= 7,
		EN_BOSS_EBI_001		= 8,
		EN_KATSUO_001		= 9,
		EN_KURO_MAGURO_001		= 10,
		EN_BINNAGA_001		= 11,
		EN_KIHADA_001		= 12,
		EN_MEBACHI_001		= 13,
		EN_BOSS_MAGURO_001		= 14,
		EN_KOHADA_001		= 15,
		EN_IWASHI_001		= 16,
		EN_SAKE_001		= 17,
		EN_SALMON_001		= 18,
		EN_SABA_001		= 19,
		EN_SANMA_001		= 20,
		EN_SURUME_IKA_001		= 21,
		EN_HOTARU_IKA_001		= 22,
		EN_YARI_IKA_001		= 23,
		EN_BOSS_IKA_001		= 24,
		EN_ZUWAI_KANI_001		= 25,
		EN_TARABA_KANI_001		= 26,
		EN_BOSS_KANI_001		= 27,
		EN_HIRAME_001		= 28,
		EN_MAKO_KAREI_001		= 29,
		EN_ISHI_KAREI_001		= 30,
		EN_HOSHI_KAREI_001		= 31,
		EN_FUGU_001		= 32,
		EN_BURI_001		= 33,
		EN_HAMACHI_001		= 34,
		EN_KANPACHI_001		= 35,
		EN_HOTATE_KAI_001		= 36,
		EN_BAFUN_UNI_001		= 37,
		EN_MURASAKI_UNI_001		= 38,
		EN_AKA_UNI_001		= 39,
		EN_EZO_AWABI_001		= 40,
		EN_KURO_AWABI_001		= 41,
		EN_MADAKA_AWABI_001		= 42,
		EN_BOSS_KAI_001		= 43,
		EN_HOKKI_KAI_001		= 44,
		EN_MIRU_KAI_001		= 45,
		EN_AKA_KAI_001		= 46,
		EN_KI_TAI_001		= 47,
		EN_KURO_TAI_001		= 48,
		EN_CHI_TAI_001		= 49,
		EN_MA_TAI_001		= 50,
		EN_II_TAKO_001		= 51,
		EN_MA_TAKO_001		= 52,
		EN_MIZU_TAKO_001		= 53,
	}
	/// <summary>
	/// Only the first member is numbered. Every later one is one more than the one above, so
	/// EVENT_VALDEREX_TEST is 2 and EVENT_VALDEREX_TEST_24 is 27.
	/// </summary>
	public enum EVENT
	{
		EVENT_UNDEFINE = 1,
		EVENT_VALDEREX_TEST,
		EVENT_VALDEREX_OPENING,
		EVENT_VALDEREX_TEST_01,
		EVENT_VALDEREX_TEST_02,
		EVENT_VALDEREX_TEST_03,
		EVENT_VALDEREX_TEST_04,
		EVENT_VALDEREX_TEST_05,
		EVENT_VALDEREX_TEST_06,
		EVENT_VALDEREX_TEST_07,
		EVENT_VALDEREX_TEST_08,
		EVENT_VALDEREX_TEST_09,
		EVENT_VALDEREX_TEST_10,
		EVENT_VALDEREX_TEST_11,
		EVENT_VALDEREX_TEST_12,
		EVENT_VALDEREX_TEST_13,
		EVENT_VALDEREX_TEST_14,
		EVENT_VALDEREX_TEST_15,
		EVENT_VALDEREX_TEST_16,
		EVENT_VALDEREX_TEST_17,
		EVENT_VALDEREX_TEST_18,
		EVENT_VALDEREX_TEST_19,
		EVENT_VALDEREX_TEST_20,
		EVENT_VALDEREX_TEST_21,
		EVENT_VALDEREX_TEST_22,
		EVENT_VALDEREX_TEST_23,
		/// <summary>
		/// A member appended below this one becomes 28. Inserting one anywhere above shifts this
		/// value and every later test value up by one.
		/// </summary>
		EVENT_VALDEREX_TEST_24,
	};
	
	/// <summary>
	/// Only SUSHI_UNDEFINE is numbered and the rest count up implicitly, so
	/// SUSHI_KUROMAGURO_AKAMI_001 is 2, SUSHI_NEGI_001 is 205 and SUSHI_MAYO_CORN_001 is 238.
	/// Because position sets the number, adding or removing a member in the middle shifts every
	/// value below it, and any integer already saved from this enum would then name a different
	/// member.
	/// </summary>
	public enum SUSHI
	{
		SUSHI_UNDEFINE = 1,
		SUSHI_KUROMAGURO_AKAMI_001,
		SUSHI_KUROMAGURO_CHUTORO_001,
		SUSHI_KUROMAGURO_OHTORO_001,
		SUSHI_KUROMAGURO_ABURI_001,
		SUSHI_KUROMAGURO_TEKKA_001,
		SUSHI_KUROMAGURO_DUKE_001,
		SUSHI_KUROMAGURO_NEGITORO_001,
		SUSHI_KIHADA_001,
		SUSHI_KIHADA_TEKKA_001,
		SUSHI_KIHADA_TSUNAMAYO_001,
		SUSHI_MEBACHIMAGURO_AKAMI_001,
		SUSHI_MEBACHIMAGURO_CHUTORO_001,
		SUSHI_MEBACHIMAGURO_ABURI_001,
		SUSHI_MEBACHIMAGURO_TEKKA_001,
		SUSHI_MEBACHIMAGURO_NEGITORO_001,
		SUSHI_BINNAGA_BINTORO_001,
		SUSHI_BINNAGA_BINTORO_ABURI_001,
		SUSHI_BINNAGA_TSUNAMAYO_001,
		SUSHI_SABA_SHIME_001,
		SUSHI_SABA_ABURI_001,
		SUSHI_SABA_NAMA_001,
		SUSHI_KATSUO_001,
		SUSHI_KATSUO_NEGI_001,
		SUSHI_KATSUO_TATAKI_001,
		SUSHI_MADAI_NAMA_001,
		SUSHI_MADAI_SHIME_001,
		SUSHI_MADAI_KONBUSIHIME_001,
		SUSHI_MADAI_KAWASIMO_001,
		SUSHI_MADAI_YAKISIMO_001,
		SUSHI_MADAI_SHIRAKO_001,
		SUSHI_MADAI_KASUGO_001,
		SUSHI_CHIDAI_NAMA_001,
		SUSHI_CHIDAI_SHIME_001,
		SUSHI_CHIDAI_KONBUSIHIME_001,
		SUSHI_CHIDAI_KAWASIMO_001,
		SUSHI_CHIDAI_YAKISIMO_001,
		SUSHI_CHIDAI_SHIRAKO_001,
		SUSHI_CHIDAI_KASUGO_001,
		SUSHI_KIDAI_NAMA_001,
		SUSHI_KIDAI_SHIME_001,
		SUSHI_KIDAI_KONBUSIHIME_001,
		SUSHI_KIDAI_KAWASIMO_001,
		SUSHI_KIDAI_YAKISIMO_001,
		SUSHI_KIDAI_SHIRAKO_001,
		SUSHI_KIDAI_KASUGO_001,
		SUSHI_KURODAI_NAMA_001,
		SUSHI_KURODAI_SIHIME_001,
		SUSHI_KURODAI_KONBUSIHIME_001,
		SUSHI_KURODAI_KAWASIMO_001,
		SUSHI_KURODAI_YAKISIMO_001,
		SUSHI_KURODAI_SHIRAKO_001,
		SUSHI_SALMON_001,
		SUSHI_SALMON_TORO_001,
		SUSHI_SALMON_ABURI_001,
		SUSHI_SALMON_MAYO_001,
		SUSHI_SALMON_MAKI_001,
		SUSHI_SALMON_IKURA_001,
		SUSHI_SALMON_IKURA_KYURI_001,
		SUSHI_SALMON_ROLL_001,
		SUSHI_SAKE_001,
		SUSHI_SAKE_IKURA_001,
		SUSHI_SAKE_IKURA_KYURI_001,
		SUSHI_SAKE_SUZIKO_001,
		SUSHI_AJI_NAMA_001,
		SUSHI_AJI_NEGI_001,
		SUSHI_AJI_SIME_001,
		SUSHI_AJI_SIME_NEGI_001,
		SUSHI_AJI_TATAKI_001,
		SUSHI_BURI_001,
		SUSHI_BURI_TORO_001,
		SUSHI_BURI_DUKE_001,
		SUSHI_HAMACHI_001,
		SUSHI_HAMACHI_TATAKI_001,
		SUSHI_KANPACHI_001,
		SUSHI_KANPACHI_TORO_001,
		SUSHI_KANPACHI_TERIYAKI_001,
		SUSHI_KONOSHIRO_001,
		SUSHI_NAKAZUMI_001,
		SUSHI_KOHADA_001,
		SUSHI_SHINKO_001,
		SUSHI_IWASHI_NAMA_001,
		SUSHI_IWASHI_NAMA_NEGI_001,
		SUSHI_IWASHI_SIME_001,
		SUSHI_IWASHI_SIME_NEGI_001,
		SUSHI_HIRAME_001,
		SUSHI_HIRAME_ENGAWA_001,
		SUSHI_HIRAME_KONBUSIME_001,
		SUSHI_MAKOGAREI_001,
		SUSHI_MAKOGAREI_ENGAWA_001,
		SUSHI_ISHIGAREI_001,
		SUSHI_ISHIGAREI_ENGAWA_001,
		SUSHI_HOSHIGAREI_001,
		SUSHI_HOSHIGAREI_ENGAWA_001,
		SUSHI_ANAGO_NI_001,
		SUSHI_ANAGO_YAKI_001,
		SUSHI_ANAGO_SIRANI_001,
		SUSHI_ANAGO_KYURI_001,
		SUSHI_SANMA_001,
		SUSHI_SANMA_YAKUMI_001,
		SUSHI_SANMA_ABURI_001,
		SUSHI_FUGU_001,
		SUSHI_FUGU_YAKI_001,
		SUSHI_FUGU_YUBIKI_001,
		SUSHI_FUGU_SHIRAKO_001,
		SUSHI_ZUWAI_BOUMI_001,
		SUSHI_ZUWAI_NAMA_001,
		SUSHI_ZUWAI_NAMA_ABURI_001,
		SUSHI_ZUWAI_BARAKE_001,
		SUSHI_ZUWAI_MISO_001,
		SUSHI_ZUWAI_BARAKE_MISO_001,
		SUSHI_ZUWAI_SALAD_001,
		SUSHI_KEGANI_BARAKE_001,
		SUSHI_KEGANI_MISO_001,
		SUSHI_TARABA_BOUMI_001,
		SUSHI_TARABA_NAMA_001,
		SUSHI_TARABA_NAMA_ABURI_001,
		SUSHI_TARABA_BARAKE_001,
		SUSHI_BOTANEBI_NAMA_001,
		SUSHI_BOTANEBI_NAMA_SOTOGO_001,
		SUSHI_BOTANEBI_YAKI_001,
		SUSHI_AMAEBI_NAMA_001,
		SUSHI_AMAEBI_NAMA_SOTOGO_001,
		SUSHI_AMAEBI_TENPURA_001,
		SUSHI_AMAEBI_EBIMAYO_001,
		SUSHI_KURUMAEBI_MUSHI_001,
		SUSHI_KURUMAEBI_NAMA_001,
		SUSHI_KURUMAEBI_ABURI_001,
		SUSHI_ISEEBI_MUSHI_001,
		SUSHI_ISEEBI_NAMA_001,
		SUSHI_MADAKO_YUDE_001,
		SUSHI_MADAKO_NAMA_001,
		SUSHI_MADAKO_SAKURANI_001,
		SUSHI_MIZUDAKO_YUDE_001,
		SUSHI_MIZUDAKO_NAMA_001,
		SUSHI_MIZUDAKO_ABURI_001,
		SUSHI_MIZUDAKO_IBO_001,
		SUSHI_IIDAKO_YUDE_001,
		SUSHI_IIDAKO_TSUME_001,
		SUSHI_IIDAKO_TAKONOKO_001,
		SUSHI_SURUMEIKA_001,
		SUSHI_SURUMEIKA_NITSUKE_001,
		SUSHI_SURUMEIKA_ABURI_001,
		SUSHI_SURUMEIKA_GESO_001,
		SUSHI_SURUMEIKA_SHIOKARA_001,
		SUSHI_YARIIKA_001,
		SUSHI_YARIIKA_NITSUKE_001,
		SUSHI_YARIIKA_ABURI_001,
		SUSHI_YARIIKA_GESO_001,
		SUSHI_YARIIKA_GESO_ABURI_001,
		SUSHI_HOTARUIKA_NAMA_001,
		SUSHI_HOTARUIKA_YUDE_001,
		SUSHI_HOTARUIKA_NITSUKE_001,
		SUSHI_MURASAKIUNI_001,
		SUSHI_MURASAKIUNI_MUSHI_001,
		SUSHI_MURASAKIUNI_KYURI_001,
		SUSHI_MURASAKIUNI_JIKADUKE_001,
		SUSHI_BAFUNUNI_001,
		SUSHI_BAFUNUNI_MUSHI_001,
		SUSHI_BAFUNUNI_KYURI_001,
		SUSHI_AKAUNI_001,
		SUSHI_AKAUNI_JIKADUKE_001,
		SUSHI_AKAUNI_KYURI_001,
		SUSHI_HOTATE_KAIBASHIRA_001,
		SUSHI_HOTATE_MUSHI_001,
		SUSHI_HOTATE_NI_001,
		SUSHI_HOTATE_HIMO_KYURI_001,
		SUSHI_HOKKIGAI_NAMA_001,
		SUSHI_HOKKIGAI_YUDE_001,
		SUSHI_HOKKIGAI_SALAD_001,
		SUSHI_AKAGAI_001,
		SUSHI_AKAGAI_HIMO_001,
		SUSHI_AKAGAI_HIMO_KYURI_001,
		SUSHI_MIRUGAI_001,
		SUSHI_MIRUGAI_NORIOBI_001,
		SUSHI_MIRUGAI_NI_001,
		SUSHI_MADAKAAWABI_MUSHI_001,
		SUSHI_EZOAWABI_NAMA_001,
		SUSHI_EZOAWABI_MUSHI_001,
		SUSHI_EZOAWABI_NI_001,
		SUSHI_EZOAWABI_KIMO_001,
		SUSHI_KUROAWABI_NAMA_001,
		SUSHI_KUROAWABI_MUSHI_001,
		SUSHI_KUROAWABI_NI_001,
		SUSHI_TAMAGO_001,
		SUSHI_KANPYO_001,
		SUSHI_KAPPA_001,
		SUSHI_NATTO_001,
		SUSHI_NATTO_IKA_001,
		SUSHI_INARI_001,
		SUSHI_INARI_GOMOKU_001,
		SUSHI_INARI_KURO_001,
		SUSHI_ABOKADO_001,
		SUSHI_ABOKADO_EBI_001,
		SUSHI_ABOKADO_CALLFORNIA_ROLL_001,
		SUSHI_TAKUAN_001,
		SUSHI_UMIBUDO_001,
		SUSHI_TAKENOKO_001,
		SUSHI_MATSUTAKE_001,
		SUSHI_MATSUTAKE_OSUIMONO_001,
		SUSHI_MATSUTAKE_CHAWANMUSHI_001,
		SUSHI_SHIITAKE_001,
		SUSHI_SHIITAKE_CHAWANMUSHI_001,
		SUSHI_SHIITAKE_GOMOKUCHIRASHI_001,
		SUSHI_NEGI_001,
		/// <summary>
		/// Boss entries start here at 206 and run through SUSHI_BOSS_OHYO_ENGAWA_001 at 235. The
		/// three non-boss members after them take 236 to 238, so boss values are not the tail of
		/// the enum and can't be picked out by a lower bound alone.
		/// </summary>
		SUSHI_BOSS_DAIOUIKA_001,				///<「ボス：ダイオウイカ」
		SUSHI_BOSS_DAIOUIKA_GESO_001,			///<「ボス：ダイオウイカゲソ」
		SUSHI_BOSS_DAIOUIKA_ABURI_001,			///<「ボス：ダイオウイカ炙り」
		SUSHI_BOSS_MEKAZIKI_AKAMI_001,			///<「ボス：メカジキ赤身」
		SUSHI_BOSS_MEKAZIKI_CHUTORO_001,		///<「ボス：メカジキ中とろ」
		SUSHI_BOSS_MEKAZIKI_OHTORO_001,		///<「ボス：メカジキ大とろ」
		SUSHI_BOSS_TAKAASHIGANI_MUSHI_001,	///<「ボス：タカアシガニ」
		SUSHI_BOSS_TAKAASHIGANI_KYURI_001,	///<「ボス：タカアシガニきゅり」
		SUSHI_BOSS_TAKAASHIGANI_MISO_001,		///<「ボス：タカアシガニ味噌」
		SUSHI_BOSS_SYAKOGAI_KIMO_001,			///<「ボス：シャコガイ肝」
		SUSHI_BOSS_SYAKOGAI_KAIBASHIRA_001,	///<「ボス：シャコガイ貝柱」
		SUSHI_BOSS_SYAKOGAI_HIMO_001,			///<「ボス：シャコガイひも」
		SUSHI_BOSS_LOBSTER_MUSHI_001,			///<「ボス：ロブスター蒸し」
		SUSHI_BOSS_LOBSTER_YUDE_001,			///<「ボス：ロブスター湯で」
		SUSHI_BOSS_MAKAZIKI_AKAMI_001,			///<「ボス：マカジキ赤身」
		SUSHI_BOSS_MAKAZIKI_CHUTORO_001,		///<「ボス：マカジキ中とろ」
		SUSHI_BOSS_MAKAZIKI_OHTORO_001,		///<「ボス：マカジキ大とろ」
		SUSHI_BOSS_YASHIGANI_YUDE_001,			///<「ボス：ヤシガニ湯で」
		SUSHI_BOSS_YASHIGANI_BARAKE_001,		///<「ボス：ヤシガニばらけ」
		SUSHI_BOSS_ESCARGOT_001,
		SUSHI_BOSS_LOBSTER_BLUE_MUSHI_001,
		SUSHI_BOSS_LOBSTER_BLUE_YUDE_001,
		SUSHI_BOSS_ITACHIZAME_001,
		SUSHI_BOSS_ITACHIZAME_FUKAHIRE_001,
		SUSHI_BOSS_ITACHIZAME_CAVIAR_001,
		SUSHI_BOSS_HOOJIROZAME_001,
		SUSHI_BOSS_HOOJIROZAME_FUKAHIRE_001,
		SUSHI_BOSS_HOOJIROZAME_CAVIAR_001,
		SUSHI_BOSS_OHYO_001,
		SUSHI_BOSS_OHYO_ENGAWA_001,
		SUSHI_KYURI_001,
		SUSHI_DATEMAKI_001,
		SUSHI_MAYO_CORN_001
	}	
	
}

public static class CustomerPlaceID
	{
		/// <summary>
		/// Values start at 1 and follow declaration order, not the area names or their numeric
		/// suffixes. For example, eCUSTOMER_SAND_A_010 is 4 while eCUSTOMER_WATER_A_030 is 10, and
		/// the five boss members take the last values, 52 to 56.
		/// </summary>
		public enum CUSTOMER_PLACE_ID
		{
			eCUSTOMER_WATER_FOREST_01 = 1,
			eCUSTOMER_WATER_A_010,
			eCUSTOMER_WATER_A_020,
			eCUSTOMER_SAND_A_010,
			eCUSTOMER_SAND_A_020,
			eCUSTOMER_JUNGLE_A_010,
			eCUSTOMER_JUNGLE_A_020,
			eCUSTOMER_ROCK_A_010,
			eCUSTOMER_ROCK_A_020,
			eCUSTOMER_WATER_A_030,
			eCUSTOMER_WATER_A_040,
			eCUSTOMER_SAND_A_030,
			eCUSTOMER_SAND_A_040,
			eCUSTOMER_JUNGLE_A_030,
			eCUSTOMER_WATER_A_050,
			eCUSTOMER_SAND_B_010,
			eCUSTOMER_SAND_B_020,
			eCUSTOMER_WATER_B_010,
			eCUSTOMER_JUNGLE_A_040,
			eCUSTOMER_SAND_B_030,
			eCUSTOMER_SAND_B_040,
			eCUSTOMER_ICE_A_010,
			eCUSTOMER_ICE_A_020,
			eCUSTOMER_ICE_A_030,
			eCUSTOMER_ROCK_B_010,
			eCUSTOMER_ROCK_B_020,
			eCUSTOMER_ICE_B_010,
			eCUSTOMER_ICE_B_020,
			eCUSTOMER_ICE_B_030,
			eCUSTOMER_ROCK_B_030,
			eCUSTOMER_ROCK_B_040,
			eCUSTOMER_SAND_B_050,
			eCUSTOMER_SAND_B_060,
			eCUSTOMER_ROCK_A_030,
			eCUSTOMER_ROCK_A_040,
			eCUSTOMER_ROCK_A_050,
			eCUSTOMER_SAND_A_050,
			eCUSTOMER_SAND_A_060,
			eCUSTOMER_FIRE_A_010,
			eCUSTOMER_FIRE_A_020,
			eCUSTOMER_FIRE_A_030,
			eCUSTOMER_IRON_A_010,
			eCUSTOMER_ICE_B_040,
			eCUSTOMER_JUNGLE_B_010,
			eCUSTOMER_JUNGLE_B_020,
			eCUSTOMER_FIRE_A_040,
			eCUSTOMER_FIRE_A_050,
			eCUSTOMER_WATER_B_030,
			eCUSTOMER_WATER_B_040,
			eCUSTOMER_IRON_A_020,
			eCUSTOMER_IRON_A_030,
			eCUSTOMER_BOSS_010,
			eCUSTOMER_BOSS_020,
			eCUSTOMER_BOSS_030,
			eCUSTOMER_BOSS_040,
			/// <summary>
			/// A place added after this member gets 57 without disturbing existing values.
			/// Inserting one anywhere else renumbers every member below the insertion.
			/// </summary>
			eCUSTOMER_BOSS_050,
		};
	};
	
	/// <summary>
	/// This enum is declared outside any class and starts at 0, so default(DROPREV_WEAPON_TYPE) is
	/// eDROPREV_NONE. The other three members are 1, 2 and 3 in the order shown.
	/// </summary>
	public	enum	DROPREV_WEAPON_TYPE
	{
		eDROPREV_NONE,
		eDROPREV_SLASH,
		eDROPREV_THRUST,
		eDROPREV_BEAT,
	};

public static class ConditionID
	{
		/// <summary>
		/// Values are explicit, from 1 to 10 with no gaps. Since 0 names no member, a zero
		/// condition equals none of these, not eNORMAL.
		/// </summary>
		public enum CONDITION_ID
		{
			eNORMAL					= 1,						// 「通常時」
			eBLACK					= 2,						// 「黒焦げになった時」
			eFIRE					= 3,						// 「火だるまになった時」
			eFROZEN					= 4,						// 「凍りになった時」
			ePALSY					= 5,						// 「シビレになった時」
			ePOISON					= 6,						// 「毒死した時」
			ePIYO					= 7,
			/// <summary>
			/// The floor variants take 8 to 10 after ePIYO rather than sitting next to their plain
			/// counterparts. As a result eFIRE is 3 but eFLOOR_FIRE is 9, and ePALSY is 5 but
			/// eFLOOR_PALSY is 8, so no fixed offset maps one to the other.
			/// </summary>
			eFLOOR_PALSY			= 8,						// 「床シビレになった時」
			eFLOOR_FIRE				= 9,						// 「床火だるまになった時」
			eFLOOR_POISON			= 10,						// 「床毒になった時」
		};
	};
	
	public	static class DropFood		
	{
		/// <summary>
		/// Every member is explicitly numbered from 1 to 79 with no gaps. This numbering is
		/// independent of the ENEMY and SUSHI values for similarly named items.
		/// </summary>
		public enum EDropFood
		{
			eMAGURO_KURO			= 1,						// 「黒まぐろ」
			eMAGURO_KIHADA			= 2,						// 「きはだまぐろ」
			eMAGURO_MEBACHI			= 3,						// 「めばちまぐろ」
			eBINNAGA				= 4,						// 「びんなが」
			eSABA					= 5,						// 「さば」
			eKATSUO					= 6,						// 「かつお」
			eTAI_MA					= 7,						// 「まだい」
			eTAI_CHI				= 8,						// 「ちだい」
			eTAI_KI					= 9,						// 「きだい」
			eTAI_KURO				= 10,						// 「くろだい」
			eSALMON					= 11,						// 「サーモン」
			eSAKE					= 12,						// 「さけ」
			eAJI					= 13,						// 「あじ」
			eBURI					= 14,						// 「ぶり」
			eHAMACHI				= 15,						// 「はまち」
			eKANPACHI				= 16,						// 「かんぱち」
			eKOHADA					= 17,						// 「こはだ」
			eIWASHI					= 18,						// 「いわし」
			eHIRAME					= 19,						// 「ひらめ」
			eKAREI_MAKO				= 20,						// 「まこかれい」
			eKAREI_ISHI				= 21,						// 「いしかれい」
			eKAREI_HOSHI			= 22,						// 「ほしかれい」
			eANAGO					= 23,						// 「あなご」
			eSANMA					= 24,						// 「さんま」
			eFUGU					= 25,						// 「ふぐ」
			eKANI_ZUWAI				= 26,						// 「ずわい蟹」
			eKANI_KE				= 27,						// 「毛蟹」
			eKANI_TARABA			= 28,						// 「たらば蟹」
			eEBI_BOTAN				= 29,						// 「ぼたん海老」
			eEBI_AMA				= 30,						// 「あま海老」
			eEBI_KURUMA				= 31,						// 「車海老」
			eEBI_ISE				= 32,						// 「いせ海老」
			eTAKO_MA				= 33,						// 「まだこ」
			eTAKO_MIZU				= 34,						// 「みずだこ」
			eTAKO_II				= 35,						// 「いいだこ」
			eIKA_SURUME				= 36,						// 「するめいか」
			eIKA_YARI				= 37,						// 「やりいか」
			eIKA_HOTARU				= 38,						// 「ほたるいか」
			eUNI_MURASAKI			= 39,						// 「むらさきうに」
			eUNI_BAFUN				= 40,						// 「ばふんうに」
			eUNI_AKA				= 41,						// 「あかうに」
			eKAI_HOTATE				= 42,						// 「ほたて」
			eKAI_HOKKI				= 43,						// 「ホッキ貝」
			eKAI_AKA				= 44,						// 「あかがい」
			eKAI_MIRU				= 45,						// 「ミルガイ」
			eAWABI_MADAKA			= 46,						// 「まだかあわび」
			eAWABI_EZO				= 47,						// 「えぞあわび」
			eAWABI_KURO				= 48,						// 「くろあわび」
			eTORINOSU				= 49,						// 「とりのす」
			eKANPYOU				= 50,						// 「かんぴょう」
			eKYUURI					= 51,						// 「きゅうり」
			eNATTOU					= 52,						// 「なっとう」
			eINARI					= 53,						// 「いなり」
			eABOKADO				= 54,						// 「あぼかど」
			eTAKUAN					= 55,						// 「たくあん」
			eUMIBUDOU				= 56,						// 「うみぶどう」
			eTAKENOKO				= 57,						// 「たけのこ」
			eMATSUTAKE				= 58,						// 「まつたけ」
			eSHIITAKE				= 59,						// 「しいたけ」
			eNEGI					= 60,						// 「ねぎ」
			eTOUMOROKOSHI			= 61,						// 「とうもろこし」
			/// <summary>
			/// Boss A members hold 62 to 66, 71 and 73, while B members hold 67 to 70 and 72. The A
			/// or B suffix therefore can't be told from a value range.
			/// </summary>
			eBOSS_IKA_A				= 62,						// 「ボスイカ●ピポーン●」
			eBOSS_MAGURO_A			= 63,						// 「ボスマグロ●ピポーン●」
			eBOSS_KANI_A			= 64,						// 「ボスかに●ピポーン●」
			eBOSS_KAI_A				= 65,						// 「ボスかい●ピポーン●」
			eBOSS_EBI_A				= 66,						// 「ボスえび●ピポーン●」
			eBOSS_MAGURO_B			= 67,						// 「ボスマグロ」
			eBOSS_KANI_B			= 68,						// 「ボスかに」
			eBOSS_KAI_B				= 69,						// 「ボスかい」
			eBOSS_EBI_B				= 70,						// 「ボスえび」
			eBOSS_SHARK_A			= 71,						// 「ボスサメ●ピポーン●」
			eBOSS_SHARK_B			= 72,						// 「ボスサメ」
			eBOSS_HIRAME_A			= 73,						// 「ボスひらめ●ピポーン●」
			eWOODEN_BOX				= 74,						// 「宝箱」
			/// <summary>
			/// eNORMAL_NEST, eBIG_NEST and eRARE_NEST share the same description but are distinct
			/// values 75, 76 and 77. Code has to compare against the specific member rather than
			/// rely on the description.
			/// </summary>
			eNORMAL_NEST			= 75,						// 「茂みかくれんぼ」
			eBIG_NEST				= 76,						// 「茂みかくれんぼ」
			eRARE_NEST				= 77,						// 「茂みかくれんぼ」
			eTALK_CUSTOMER			= 78,						// 「はなしかけに来たお客」
			eSKY_CUSTOMER			= 79,						// 「空から来たお客」
		};
	}
	
	
	/// <summary>
	/// NONE is 0, followed by NORMAL 1, BOSS 2, TUTORIAL 3 and MAX 4. MAX equals the count of
	/// members above it only as long as new modes are inserted before it.
	/// </summary>
	public enum EACTION_GAME_MODE
	{
		NONE = 0,
		NORMAL, // 通常
		BOSS,   // ボス
		TUTORIAL,// チュートリアル
		MAX
	};
	public enum EACTION_SCENE_STATUS
	{
		eUNDEFINE = 0,
		/// <summary>
		/// eMIN shares 0 with eUNDEFINE, so both names are the same value and compare equal.
		/// Enum.ToString on 0 may return either name.
		/// </summary>
		eMIN = 0,
		/// <summary>
		/// Explicit numbering restarts at 1 here, and the rest follow in order up to eEND at 16,
		/// with eMAX at 17 one past the last status. Reordering these lines changes the result of
		/// any comparison made by value.
		/// </summary>
		eINIT = 1,
		eSTART_EVENT_PLAY,
		eGAME_START,
		ePLAY,
		eGAMEPLAY_EVENT_PLAY,
		eGAMEOVER_EVENT_PLAY,
		eGAMEOVER,
		eGAMECLEAR_START,
		eGAMECLEAR_UI,
		eGAMECLEAR_CUTIN,
		eBEFORE_RESULT_EVENT_PLAY,
		eRESULT,
		eAFTER_RESULT_EVENT_PLAY,
		eERROR_EXEC,
		eEND_EXEC,
		eEND,
		eMAX
	};
	
	/// <summary>
	/// eNON is 0 and the rest count up to eWAVE_KAREI at 77. Plain and wave variants aren't a fixed
	/// distance apart: eEBI is 9 and eWAVE_EBI 26, while eIWASHI is 1 and eWAVE_IWASHI 74. One
	/// can't be computed from the other by adding a constant.
	/// </summary>
	public enum EAISTATETYPE_TYPE
	{
		eNON = 0,
		eIWASHI,
		eAGGRESSIVE,
		eCRAB_BOSS,
		eCHASER,
		eAMA_EBI,
		eSOL_NORMAL,
		eSOL_REPIR,
		eSOL_SECURITY,
		eEBI,
		eIKA_BOSS,
		eTAI,
		eZAKO,
		eMAGURO,
		eKAREI,
		eKAI,
		eUNI,
		eMAGURO_BOSS,
		eKAI_BOSS,
		eEBI_BOSS,
		eTAKO,
		eBURI,
		eHIRAME,
		eKANI,
		eSALMON,
		eANAGO,
		eWAVE_EBI,
		eWAVE_MAGURO,
		eWAVE_IKA,
		eWAVE_KAI,
		eWAVE_UNI,
		eWAVE_TAKO,
		eWAVE_BURI,
		eWAVE_HIRAME,
		eWAVE_KANI,
		eWAVE_SALMON,
		eWAVE_ANAGO,
		eWAVE_TAI,
		eWAVE_ZAKO,
		eWAVE_AMA_EBI,
		eSANMA,
		eFUGU,
		eSABA,
		eWAVE_SANMA,
		eWAVE_FUGU,
		eWAVE_SABA,
		eSURUME_IKA,
		eHOTARU_IKA,
		eYARI_IKA,
		eZUWAI_KANI,
		eMIZU_TAKO,
		eII_TAKO,
		eMEBACHI,
		eKIHADA,
		eAWABI,
		eBINNAGA,
		eHOKKI_KAI,
		eSAKE,
		eAKA_KAI,
		eEZO_AWABI,
		eWAVE_SURUME_IKA,
		eWAVE_HOTARU_IKA,
		eWAVE_YARI_IKA,
		eWAVE_ZUWAI_KANI,
		eWAVE_MIZU_TAKO,
		eWAVE_II_TAKO,
		eWAVE_MEBACHI,
		eWAVE_KIHADA,
		eWAVE_AWABI,
		eWAVE_BINNAGA,
		eWAVE_HOKKI_KAI,
		eWAVE_SAKE,
		eWAVE_AKA_KAI,
		eWAVE_EZO_AWABI,
		eWAVE_IWASHI,
		eBOTAN_EBI,
		eWAVE_BOTAN_EBI,
		/// <summary>
		/// The trailing comma lets a new member be appended directly below, where it becomes 78.
		/// </summary>
		eWAVE_KAREI,
				
	}
	
	/// <summary>
	/// eNON is 0 and the rest run up to eCROWD_ATK at 20. Some names recur in the other AI enums
	/// with different values: eSEC is 3 here but 1 in EAIACTIONEND_TYPE, and eAPPROACH is 2 here
	/// but 3 in EAIACTION_TYPE. A value therefore can't be cast from one of these enums to another.
	/// </summary>
	public enum EAISTATEEVENT_TYPE
	{
		eNON = 0,
		eFIND,
		eAPPROACH,
		eSEC,
		eCOUNT,
		eRATE,
		eLOST,
		eDAMAGE,
		eDAMAGECOUNT,
		eDAMAGERATE,
		eDAMAGEPOW,
		eSTALL_HP_DOWN,
		eSTALL_HP_UP,
		eHP_UP_RATE,
		ePLAYER_RANGE,
		ePLAYER_APPROACH,
		eHP_DOWN_RATE,
		eNEAR_ATK,
		eFAR_ATK,
		eFIND_EAT,
		/// <summary>
		/// This last member has no trailing comma, so appending another member needs a comma here.
		/// The new entry would take 21.
		/// </summary>
		eCROWD_ATK
	}

	/// <summary>
	/// The values are eNON 0, eSEC 1, eANIMCOUNT 2 and eEND 3, all implicit after eNON.
	/// </summary>
	public enum	EAIACTIONEND_TYPE
	{
		eNON = 0,
		eSEC,
		eANIMCOUNT,
		eEND
	}
	
	/// <summary>
	/// eNON is 0 and the rest run up to eROUNDABOUT at 19. eATTACK is 5 while eATTACK2 and eATTACK3
	/// are 12 and 13, so the attack variants are not a contiguous range, and the same holds for the
	/// stall actions 8 to 11 against eAPP_PLAYER at 7.
	/// </summary>
	public enum	EAIACTION_TYPE
	{
		eNON = 0,
		eRANDOM_WALK,
		eWAIT,
		eAPPROACH,
		eAWAY,
		eATTACK,
		eDAMAGE,
		eAPP_PLAYER,
		eREPAIR_STALL,
		eAPP_STALL,
		eCURED_STALL,
		eAROUND_STALL,
		eATTACK2,
		eATTACK3,
		eSKILL1,
		eSKILL2,
		eSKILL3,
		eEAT,
		eCROWD,
		eROUNDABOUT
	}
