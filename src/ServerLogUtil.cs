/*
 * Sends one log message to two sinks. InnerLog builds a TreasureData dictionary with snake_case
 * keys, sent as the "log" event, and a separate Kii dictionary with camelCase keys, sent through
 * KiiSaveLog. The public Log methods differ only in the level they pass. KpiUtil also uses
 * SetupLogDtoKii to add log fields to its KPI records.
 */
using UnityEngine;
using System.Collections.Generic;

/*! kpi, log の送信を同時に行うためのユーティリティ
*
*/
public class ServerLogUtil {

    /// <summary>
    /// Developer message at INFO level under UNITY and UNITY_DEVELOPER.
    /// </summary>
    public static void EasyDevLog(string message) {
        Log(ESERVER_LOG_CATEGORY.UNITY, ESERVER_LOG_SUBCATEGORY.UNITY_DEVELOPER, message);
    }

    public static void Log(ESERVER_LOG_CATEGORY category,
        ESERVER_LOG_SUBCATEGORY subCategory, string message) {
        InnerLog(category, subCategory, ESERVER_LOG_LEVEL.INFO, message);
    }

    public static void LogWarning(ESERVER_LOG_CATEGORY category,
        ESERVER_LOG_SUBCATEGORY subCategory, string message) {
        InnerLog(category, subCategory, ESERVER_LOG_LEVEL.WARNING, message);
    }

    public static void LogError(ESERVER_LOG_CATEGORY category,
        ESERVER_LOG_SUBCATEGORY subCategory, string message) {
        InnerLog(category, subCategory, ESERVER_LOG_LEVEL.ERROR, message);
    }

    /// <summary>
    /// Overwrites these keys in logArg, storing timestamp and appUserId as strings.
    /// </summary>
    public static void SetupLogDtoKii(Dictionary<string, object> logArg, ESERVER_LOG_CATEGORY category,
        ESERVER_LOG_SUBCATEGORY subCategory, ESERVER_LOG_LEVEL leve, string message) {
        logArg["category"] = category.ToString();
        logArg["subCategory"] = subCategory.ToString();
        logArg["ver"] = AppDefine.APP_VERSION;
        logArg["kind"] = "CLIENT";
        logArg["level"] = leve.ToString();
        logArg["timestamp"] = GameParam.GetServerTime().ToString();
        logArg["message"] = message;
        logArg["appUserId"] = GameParam.GetUserID().ToString();
    }

    /// <summary>
    /// Same values as SetupLogDtoKii, but under the keys sub_category and app_user_id.
    /// </summary>
    public static void SetupLogDtoTD(Dictionary<string, object> logArg, ESERVER_LOG_CATEGORY category,
        ESERVER_LOG_SUBCATEGORY subCategory, ESERVER_LOG_LEVEL leve, string message) {
        logArg["category"] = category.ToString();
        logArg["sub_category"] = subCategory.ToString();
        logArg["ver"] = AppDefine.APP_VERSION;
        logArg["kind"] = "CLIENT";
        logArg["level"] = leve.ToString();
        logArg["timestamp"] = GameParam.GetServerTime().ToString();
        logArg["message"] = message;
        logArg["app_user_id"] = GameParam.GetUserID().ToString();
    }

    /// <summary>
    /// Each sink gets its own dictionary, so the differing key names never mix.
    /// </summary>
    private static void InnerLog(ESERVER_LOG_CATEGORY category,
        ESERVER_LOG_SUBCATEGORY subCategory, ESERVER_LOG_LEVEL leve, string message) {

        //TDに送る情報を作る
        Dictionary<string, object> tdArg = new Dictionary<string, object>();
        SetupLogDtoTD(tdArg, category, subCategory, leve, message);

        //TDに送信する
        TreasureDataManager.AddEvent("log", tdArg);


        //kiiに送る情報を作る
        Dictionary<string, object> kiiArg = new Dictionary<string, object>();
        ServerLogUtil.SetupLogDtoKii(kiiArg, category, subCategory, leve, message);

        //kiiに送信する
        KiiSaveLog.LogEvent(kiiArg);
    }
}
