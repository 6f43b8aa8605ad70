/*
 * Sends a log dictionary as the JSON argument of the KiiCloud server code entry "save_log", which
 * runs asynchronously with CB_Log as its callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using KiiCorp.Cloud.Storage;
using JsonOrg;

/*! KiiCloud の serverCode "save_log" を送信するための実装.
 * serverCode にはログを送るための実装のみ記されている.
 * ログに関する操作はクライアント側で行われるため,
 * こちらで実装する.
 */
public static class KiiSaveLog {
    public static void LogEvent(Dictionary<string, object> logObj) {

        // Without an app id or a logged-in user nothing is sent, so KPI and log records from
        // KpiUtil and ServerLogUtil are dropped.
        if (Kii.AppId == null || KiiUser.CurrentUser == null) {
            return;
        }

        //KiiCloud.
        JsonObject json = new JsonObject(logObj);
        KiiServerCodeEntry entry = Kii.ServerCodeEntry("save_log");
        KiiServerCodeEntryArgument arg = KiiServerCodeEntryArgument.NewArgument(json);
        entry.Execute(arg, CB_Log);
    }

    private static void CB_Log(KiiServerCodeEntry retEntry, KiiServerCodeEntryArgument args,
        KiiServerCodeExecResult result, Exception e) {
    }
}
