/*
 * Builds KPI event records and sends each one to two analytics sinks. Every public Send method
 * starts from CreateKpiCommonObject, a fresh dictionary of app, device, user and currency fields,
 * or from CreateKpiQuesetObject. That builder extends the common fields with character, quest and
 * stall fields taken from a KpiDefine.KpiArgQuest. The Send method then adds its own keys and
 * calls InnerSendKPI with one of the KpiDefine event names. InnerSendKPI hands the dictionary to
 * TreasureDataManager under that name, then adds the name as "table" plus the Kii log fields and
 * passes the same dictionary to KiiSaveLog. All values are read from GameParam and related
 * managers at call time.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event names passed to InnerSendKPI, which uses each one both as the TreasureData event name and
/// as the "table" field of the Kii record. The nested classes carry quest-specific values into
/// CreateKpiQuesetObject.
/// </summary>
public static class KpiDefine {
    public static string KPI_EVENT_LOGIN = "login";
    public static string KPI_EVENT_PAY = "pay";
    public static string KPI_EVENT_QUEST_ACCEPT = "quest_accept";
    public static string KPI_EVENT_QUEST_CLEAR = "quest_clear";
    public static string KPI_EVENT_QUEST_FAIL = "quest_fail";
    public static string KPI_EVENT_SKILL_ITEM_ENHANCE = "skill_item_enhance";
    public static string KPI_EVENT_SKILL_ITEM_SELL = "skill_item_sell";
    public static string KPI_EVENT_SKILL_ITEM_EQUIP = "skill_item_equip";
    public static string KPI_EVENT_WEAPON_BALL_ENHANCE = "weapon_ball_enhance";
    public static string KPI_EVENT_WEAPON_BALL_SELL = "weapon_ball_sell";
    public static string KPI_EVENT_WEAPON_BALL_EQUIP = "weapon_ball_equip";

    public static string KPI_EVNET_STALL_TYPE_BUY = "stall_type_buy";
    public static string KPI_EVNET_STALL_PAINT_BUY = "stall_paint_buy";
    public static string KPI_EVNET_STALL_WEAPON_BUY = "stall_weapon_buy";
    public static string KPI_EVNET_STALL_WEAPON_ENAHNCE = "stall_weapon_enahnce";
    public static string KPI_EVNET_STALL_LIFE_ENHANCE = "stall_life_enhance";

    public static string KPI_EVENT_LOTTERY_CHARA = "lottery_chara";
    public static string KPI_EVENT_LOTTERY_SKILL_ITEM = "lottery_skill_item";

    /// <summary>
    /// Quest context read by CreateKpiQuesetObject. SetupQuestArg fills it from a planet id, and
    /// galaxy_id stays 0 when no galaxy is found for that planet.
    /// </summary>
    public class KpiArgQuest {
        public int galaxy_id = 0;
        public int planet_id = 0;
        public bool use_boost_item_exp2 = false;
        public bool use_boost_item_game_money2 = false;
    }

    /// <summary>
    /// Quest clear data. SendQuestClear copies get_game_money and get_exp into the record under
    /// keys of the same names.
    /// </summary>
    public class KpiArgQuestClear : KpiArgQuest{
        public int get_game_money = 0;
        public int get_exp = 0;
    }

    public class KpiArgQuestFail : KpiArgQuest {
        public string fail_reson = "none";
    }
}

public static class KpiUtil {
    /// <summary>
    /// Login record: the common fields plus the sizes of the skill item and weapon ball lists, and
    /// the GameParam.GetBoostItem values for the two boost item types.
    /// </summary>
    public static void SendLogin() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        table["skill_item_count"] = GameParam.GetSkillItemList().Count;
        table["weapon_ball_count"] = GameParam.GetWeaponBallList().Count;
        table["boost_item_exp2_count"] = GameParam.GetBoostItem(EBOOST_ITEM_TYPE.eEXP_X2);
        table["boost_item_game_money2_count"] = GameParam.GetBoostItem(EBOOST_ITEM_TYPE.eGAME_MONEY_X2);
        InnerSendKPI(KpiDefine.KPI_EVENT_LOGIN, table);
    }

    /// <summary>
    /// Purchase record under the pay event. price is stored as the given string, count is fixed at
    /// 1, and productId fills both sub_category and name.
    /// </summary>
    public static void SendPurchasePaidPoint(string price, string productId) {
        Dictionary<string, object> table = CreateKpiCommonObject();
        table["price"] = price;
        table["count"] = 1;
        table["category"] = "paid_point";
        table["sub_category"] = productId;
        table["name"] = productId;
        InnerSendKPI(KpiDefine.KPI_EVENT_PAY, table);
    }

    //クエスト開始時にKPIを登録する.
    public static void SendQuestAccept(KpiDefine.KpiArgQuest kpiArg) {
        // kpiArg is used as given, so the caller must fill planet, galaxy and boost flags
        // beforehand, for example with SetupQuestArg.
        Dictionary<string, object> table = CreateKpiQuesetObject(kpiArg);
        InnerSendKPI(KpiDefine.KPI_EVENT_QUEST_ACCEPT, table);
    }

    //クエスト成功時のKPIを送信.
    public static void SendQuestClear(KpiDefine.KpiArgQuestClear kpiArg) {
        // Produces the same quest record as accept, plus the two rewards from kpiArg, and sends it
        // under quest_clear.
        Dictionary<string, object> table = CreateKpiQuesetObject(kpiArg);
        table["get_game_money"] = kpiArg.get_game_money;
        table["get_exp"] = kpiArg.get_exp;
        InnerSendKPI(KpiDefine.KPI_EVENT_QUEST_CLEAR, table);
    }

    //クエスト失敗時のKPIを送信.
    public static void SendQuestFailDead(int planetid) {
        // The three fail senders differ only in the fail_reson value they write: dead, time_over
        // or retire. Each rebuilds the quest context from planetid when called, so the boost flags
        // reflect GameParam at the moment of failure.
        KpiDefine.KpiArgQuestFail kpiArg = new KpiDefine.KpiArgQuestFail();
        SetupQuestArg(kpiArg, planetid);
        Dictionary<string, object> table = CreateKpiQuesetObject(kpiArg);
        table["fail_reson"] = "dead";
        InnerSendKPI(KpiDefine.KPI_EVENT_QUEST_FAIL, table);
    }

    //クエスト失敗時のKPIを送信.
    public static void SendQuestFailTimeOver(int planetid) {
        KpiDefine.KpiArgQuestFail kpiArg = new KpiDefine.KpiArgQuestFail();
        SetupQuestArg(kpiArg, planetid);
        Dictionary<string, object> table = CreateKpiQuesetObject(kpiArg);
        table["fail_reson"] = "time_over";
        InnerSendKPI(KpiDefine.KPI_EVENT_QUEST_FAIL, table);
    }

    //クエストリタイア時のKPIを送信.
    public static void SendQuestFailRetire(int planetid) {
        KpiDefine.KpiArgQuestFail kpiArg = new KpiDefine.KpiArgQuestFail();
        SetupQuestArg(kpiArg, planetid);
        Dictionary<string, object> table = CreateKpiQuesetObject(kpiArg);
        table["fail_reson"] = "retire";
        InnerSendKPI(KpiDefine.KPI_EVENT_QUEST_FAIL, table);
    }

    /// <summary>
    /// From here to SendLotterySkillItem the senders attach no event-specific data: each record
    /// holds only the common fields under its own event name.
    /// </summary>
    public static void SendSkillItemEnhance() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_SKILL_ITEM_ENHANCE, table);
    }

    public static void SendSkillItemSell() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_SKILL_ITEM_SELL, table);
    }

    public static void SendSkillItemEquip() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_SKILL_ITEM_EQUIP, table);
    }

    public static void SendWeaponBallEnhance() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_WEAPON_BALL_ENHANCE, table);
    }

    public static void SendWeaponBallSell() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_WEAPON_BALL_SELL, table);
    }

    public static void SendWeaponBallEquip() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_WEAPON_BALL_EQUIP, table);
    }

    public static void SendStallTypeBuy() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVNET_STALL_TYPE_BUY, table);
    }

    public static void SendStallPaintBuy() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVNET_STALL_PAINT_BUY, table);
    }

    public static void SendStallWeaponBuy() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVNET_STALL_WEAPON_BUY, table);
    }

    public static void SendStallWeaponEnhance() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVNET_STALL_WEAPON_ENAHNCE, table);
    }

    public static void SendStallLifeEnhance() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVNET_STALL_LIFE_ENHANCE, table);
    }

    public static void SendLotteryChara() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_LOTTERY_CHARA, table);
    }

    public static void SendLotterySkillItem() {
        Dictionary<string, object> table = CreateKpiCommonObject();
        InnerSendKPI(KpiDefine.KPI_EVENT_LOTTERY_SKILL_ITEM, table);
    }

    /// <summary>
    /// Fills kpiArg in place. planet_id is always set. galaxy_id is set only if GalaxyManager
    /// exists and finds the planet's galaxy; otherwise the previous value remains, which is 0 for a
    /// new arg. Both boost flags come from GameParam.GetBoostItemUse.
    /// </summary>
    public static void SetupQuestArg(KpiDefine.KpiArgQuest kpiArg, int planetId) {
        kpiArg.planet_id = planetId;
        if(GalaxyManager.s_cInstance != null) {
            GalaxyData galaxy = GalaxyManager.s_cInstance.GetGalaxyBelongPlanet(planetId);
            if(galaxy != null) {
                kpiArg.galaxy_id = galaxy.ID;
            }
        }
        kpiArg.use_boost_item_exp2 = GameParam.GetBoostItemUse(EBOOST_ITEM_TYPE.eEXP_X2);
        kpiArg.use_boost_item_game_money2 = GameParam.GetBoostItemUse(EBOOST_ITEM_TYPE.eGAME_MONEY_X2);
    }

    /// <summary>
    /// Returns a new dictionary on each call, so callers can add keys without affecting other
    /// records.
    /// </summary>
    private static Dictionary<string, object> CreateKpiCommonObject() {
        Dictionary<string, object> table = new Dictionary<string, object>();
        //アプリバーション.
        table["app_version"] = AppDefine.APP_VERSION;
        //プラットホーム.
        table["platform"] = 1;
        //機種名(クライアント情報).
        table["deviceModel"] = SystemInfo.deviceModel;
        //ユーザID.
        table["app_user_id"] = GameParam.GetUserID();
        //GM.
        table["game_money"] = GameParam.GetGameMoney();
        //投擲石.(無料石+有料石)
        table["paid_point"] = GameParam.GetPaidPoint();
        //無料石.
        table["paid_point_free"] = GameParam.GetPaidPointFree();
        //総購入ストーン個数.
        table["paid_point_total"] = GameParam.GetTotalPaidPoint();
        //キャラクターのレベルの合計.
        table["chara_level_sum"] = GameParam.GetCharacterTotalLevel();
        //バンガード島開放の進行度におうけるギャラクシアIDの最大値.
        table["galaxy_progress"] = GameParamUtil.GetGalaxyProgress();
        // uid repeats the user id already stored as app_user_id. time holds the raw server time,
        // while the Kii log fields added later store it again as a string under timestamp.
        table["uid"] = GameParam.GetUserID();
        table["time"] = GameParam.GetServerTime();
        return table;
    }

    private static Dictionary<string, object> CreateKpiQuesetObject(KpiDefine.KpiArgQuest kpiArg) {

        // Starts from the common fields. The character block below is filled only as far as each
        // lookup succeeds, so a record may lack chara_level, the skill keys or the weapon key.
        Dictionary<string, object> table = CreateKpiCommonObject();
        //利用キャラクターのID.
        string charaId = GameParam.GetCurrentCharacter();
        table["chara_id"] = charaId;
        CharacterUsrd usrdData = GameParam.GetCharacter(charaId);
        if (usrdData != null) {
            //利用キャラクターのレベル.
            table["chara_level"] = usrdData.level;
            //利用キャラクターのレベル上限.
            table["chara_level_cap"] = usrdData.levelCap;
            CharaEntity charaEntity = GameParamUtil.GetCharaEntity(usrdData);
            if(charaEntity != null) {
                // Fifteen keys cover five slot groups of three slots each; key skill_unlockN_M
                // maps to IsSkillOpen(N-1, M). For example, IsSkillOpen(2, 1) is stored as
                // skill_unlock3_1.
                CharaEntitySkillSet skillSet = charaEntity.m_cSkillSet;
                if (charaEntity.m_cSkillSet != null) {
                    //? 解放されていないスロットの場合はfalse.
                    table["skill_unlock1_0"] = skillSet.IsSkillOpen(0, 0);
                    table["skill_unlock1_1"] = skillSet.IsSkillOpen(0, 1);
                    table["skill_unlock1_2"] = skillSet.IsSkillOpen(0, 2);
                    table["skill_unlock2_0"] = skillSet.IsSkillOpen(1, 0);
                    table["skill_unlock2_1"] = skillSet.IsSkillOpen(1, 1);
                    table["skill_unlock2_2"] = skillSet.IsSkillOpen(1, 2);
                    table["skill_unlock3_0"] = skillSet.IsSkillOpen(2, 0);
                    table["skill_unlock3_1"] = skillSet.IsSkillOpen(2, 1);
                    table["skill_unlock3_2"] = skillSet.IsSkillOpen(2, 2);
                    table["skill_unlock4_0"] = skillSet.IsSkillOpen(3, 0);
                    table["skill_unlock4_1"] = skillSet.IsSkillOpen(3, 1);
                    table["skill_unlock4_2"] = skillSet.IsSkillOpen(3, 2);
                    table["skill_unlock5_0"] = skillSet.IsSkillOpen(4, 0);
                    table["skill_unlock5_1"] = skillSet.IsSkillOpen(4, 1);
                    table["skill_unlock5_2"] = skillSet.IsSkillOpen(4, 2);
                    // Counts the open slots over the same 5 x 3 grid. For example, all of group 0
                    // plus slot 0 of group 1 open gives 4.
                    int openedCount = 0;
                    for (int i = 0; i < 5; ++i) {
                        for (int j = 0; j < 3; ++j) {
                            if (skillSet.IsSkillOpen(i, j)) {
                                ++openedCount;
                            }
                        }
                    }
                    table["skill_unlock_count"] = openedCount;
                }

                CharaEntityWeaponSet weaponSet = charaEntity.m_cWeaponSet;
                // Only weapon skill slot 0 is recorded.
                if (weaponSet != null) {
                    //武器スキルのスロット解放.
                    table["weapon_skill_unlock1_0"] = weaponSet.IsSkillOpen(0);
                }
            }
        }
        //クエストで遷移したギャラクシーのID.
        table["galaxy_id"] = kpiArg.galaxy_id;
        //クエストが開催されているプラネットのID.
        table["planet_id"] = kpiArg.planet_id;
        //使用したクエストブーストアイテムのフラグ.
        table["use_boost_item_exp2"] = kpiArg.use_boost_item_exp2;
        //使用したGMブーストアイテムのフラグ.
        table["use_boost_item_game_money2"] = kpiArg.use_boost_item_game_money2;
        //屋台の形状ID.
        table["stall_type_id"] = GameParam.GetStallType();
        //屋台の色ID.
        table["stall_paint_id"] = GameParam.GetStallPaint();
        // The weapon from GetCurrentStallWeaponF fills the stall_weapon1 keys and the one from
        // GetCurrentStallWeaponR fills stall_weapon2, with plusDamage stored as the level. When
        // either getter returns null, its two keys are left out.
        if (GameParam.GetCurrentStallWeaponF() != null) {
            table["stall_weapon1_id"] = GameParam.GetCurrentStallWeaponF().ID;
            table["stall_weapon1_level"] = GameParam.GetCurrentStallWeaponF().plusDamage;
        }
        if (GameParam.GetCurrentStallWeaponR() != null) {
            table["stall_weapon2_id"] = GameParam.GetCurrentStallWeaponR().ID;
            table["stall_weapon2_level"] = GameParam.GetCurrentStallWeaponR().plusDamage;
        }
        //屋台の耐久力.
        table["stall_life_level"] = GameParam.GetStallLife();

        return table;
    }


    /// <summary>
    /// TreasureDataManager.AddEvent is called before "table" and the Kii log fields, with an empty
    /// message, are written into the same dictionary. That dictionary then goes to KiiSaveLog,
    /// which sends nothing without a logged-in Kii user.
    /// </summary>
    private static void InnerSendKPI(string table, Dictionary<string, object> obj) {
        TreasureDataManager.AddEvent(table, obj);
        obj["table"] = table;
        ServerLogUtil.SetupLogDtoKii(obj, ESERVER_LOG_CATEGORY.UNITY, ESERVER_LOG_SUBCATEGORY.UNITY_KPI, ESERVER_LOG_LEVEL.INFO, string.Empty);
        KiiSaveLog.LogEvent(obj);
    }
}
