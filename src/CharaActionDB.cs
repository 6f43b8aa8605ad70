/*
 * Stores per-character action data loaded from JSON, along with the fixed set of action numbers.
 * CharaActionDB.LoadData deserializes a CharaActionMstd, whose data array holds one
 * CharaActionData per entry. Each entry names a prefab and maps action indices to motion numbers
 * through Act. GetMotion returns 0 for any index outside Act. CharaActionID lists the action
 * indices 0 to 36, and m_nMAX is their count.
 */
using UnityEngine;

/// <summary>
/// JSON root: name and version strings plus the data array that LoadData fills.
/// </summary>
public class CharaActionMstd
{
    public string name;        // モデルの名前
    public string version;     // バージョン
    public CharaActionData[] data;
}

public class CharaActionData
{
    public int ID;                  //パラメータID
    public string Prefab;           //生成用プレハブ名
    /// <summary>
    /// Indexed by action index and read through GetMotion, which checks the bounds.
    /// </summary>
    public int[] Act;               //キャラのモーション

    public int GetID() { return this.ID; }
    public string GetPrefabName() { return Prefab; }
    //モーションを取得する
    public int GetMotion( int nActionID ) { if( nActionID >= 0 && nActionID < Act.Length ) { return this.Act[nActionID]; } else { return 0; } }

    private string GetRandomAttackName()
    {
        return null;
    }
}

//--------------------
// キャラのデータテーブル
//--------------------
public class CharaActionDB
{
    /// <summary>
    /// Null until LoadData runs, and null again after a load that fails.
    /// </summary>
    public CharaActionMstd m_cActionTable;
    // キャラデータ読み込み
    public bool LoadData( string strJson )
    {
        // Returns false only when deserialization yields null; the field is overwritten either
        // way, so a failed load leaves m_cActionTable null.
        m_cActionTable = JsonUtil.Deserialize<CharaActionMstd> (strJson);
        if( m_cActionTable == null ) { return false; }
        return true;
    }
}

// アクションIDのデータベース
public class CharaActionID
{
    /// <summary>
    /// The action indices run contiguously from 0, and CharaSoldier compares GetAction() against
    /// m_nACT_ENTRY.
    /// </summary>
    public const int m_nACT_IDLE                = 0;    // 待機モーション
    public const int m_nACT_WALK                = 1;    // 歩行モーション
    public const int m_nACT_RUN                 = 2;    // 走りモーション
    public const int m_nACT_ATTACK              = 3;    // 攻撃モーション 1
    public const int m_nACT_ATTACK2             = 4;    // 攻撃モーション 2
    public const int m_nACT_ATTACK3             = 5;    // 攻撃モーション 3
    public const int m_nACT_DAMAGE              = 6;    // ダメージモーション
    public const int m_nACT_DEAD                = 7;    // 倒れる時のモーション
    public const int m_nACT_FALL                = 8;    // 転倒モーション
    // スペシャルアクション
    public const int m_nACT_SPECIAL_ATACK1      = 9;    //スペシャルアタック１
    public const int m_nACT_SPECIAL_ATACK2      = 10;   //スペシャルアタック２
    public const int m_nACT_SPECIAL_ATACK3      = 11;   //スペシャルアタック３
    // スキルアクション
    public const int m_nACT_ACTIVE_SKILL1       = 12;   //アクティブスキル１
    public const int m_nACT_PASSIVE_SKILL1      = 13;   //パッシブスキル１
    public const int m_nACT_CUTIN_WIN           = 14;   //勝利モーション
    public const int m_nACT_PREDATION           = 15;   //イベント：敵を捕食する
    // 風呂桶待機関連
    public const int m_nACT_SIT                 = 16;   //風呂周辺にいる敵待機　（風呂桶の周りに座っている待機）
    public const int m_nACT_SIT_LP              = 17;   //風呂桶  待機
    public const int m_nACT_SIT_EAT             = 18;   //風呂桶  食べている
    public const int m_nACT_SIT_STAND           = 19;   //風呂桶  立っている
    // 風呂桶ダメージ死亡関連
    public const int m_nACT_SIT_DAMAGE          = 20;   //風呂桶関連のやられて立ち上がる
    public const int m_nACT_SIT_DEAD            = 21;   //風呂桶関連のやられて倒れている
    public const int m_nACT_DEAD_STAND          = 22;   //風呂周辺にいるやられて立ち上がる
    // 食べた後のアクション
    public const int m_nACT_SIT_IRRITATED       = 23;   //風呂桶食べた後のイライラ演出
    public const int m_nACT_PANIC_RUN           = 24;   //風呂周辺にいる敵が風呂の上に乗っている敵プレイヤーに食べられたときパニック状態で走ろう
    // プレイヤー専用モーション
    public const int m_nACT_ROCKET              = 25;   //ロケットで飛んでいるモーション
    public const int m_nACT_HOLD_SUSHI          = 26;   //寿司を持つモーション
    public const int m_nACT_IRRITATED           = 27;   //イライラ演出
    public const int m_nACT_ENTRY               = 28;   //エントリーモーション
    public const int m_nACT_REPAIR              = 29;   //修理モーション
    public const int m_nACT_TIMEUP              = 30;   //タイムアップ
    public const int m_nACT_GUEST1              = 31;   //来客１
    public const int m_nACT_GUEST2              = 32;   //来客２
    public const int m_nACT_SHOCK               = 33;   //ショック
    public const int m_nACT_STAN                = 34;   //スタン
    public const int m_nACT_DODGE               = 35;   //回避
    public const int m_nACT_BOSS_ENTER          = 36;   // ボス天空からの降下
    /// <summary>
    /// Equals the number of action indices 0 to 36, one past the last.
    /// </summary>
    public const int m_nMAX                     = 37;   //ここでMAX

}
