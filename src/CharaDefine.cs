/*
 * Pairs a scene object with an optional character component so callers can get one position for an
 * enemy target, and holds a static table of tuning constants for player control, enemies, camera,
 * shop characters and parameter limits. CharaEnemyTarget prefers the character's own position and
 * falls back to the object's transform. CharaDefine is plain data: nothing in it computes or
 * checks values. Some constants come in pairs, such as a distance and its square, that must be
 * changed together.
 */
using UnityEngine;

/// <summary>
/// One possible target. Both references are set only by the constructor and stay public, so callers
/// may replace either one later.
/// </summary>
public class CharaEnemyTarget
{
    /// <summary>
    /// Optional. When non-null, its position overrides the transform's position in GetPosition.
    /// </summary>
    public CharaBase charaBase;
    public GameObject gameObject;

    /// <summary>
    /// Either argument may be null. GetPosition only needs the GameObject when cChara is null.
    /// </summary>
    public CharaEnemyTarget(GameObject obj, CharaBase cChara)
    {
        gameObject = obj;
        charaBase = cChara;
    }

    /// <summary>
    /// Returns the character's m_vPos when a CharaBase is attached. Otherwise it reads the
    /// GameObject's transform. The two can differ if m_vPos is not kept in step with the transform.
    /// </summary>
    public Vector3 GetPosition()
    {
        // The null check decides the source. With both references null, the fallback line
        // dereferences a null gameObject.
        if (charaBase != null)
        {
            return charaBase.m_vPos;
        }
        return gameObject.transform.position;
    }
}

/// <summary>
/// 定義
/// </summary>
public static class CharaDefine
{
    //LostPosition
    public static Vector3 LOST_POS = new Vector3(0.0f, 50.0f, 0.0f); //ロストポジション

    //フリック幅
    public const float FLICK_POS_START_X = 118.5f; //フリック開始位置X
    /// <summary>
    /// X, Y, W and H describe the screen area where a flick may begin.
    /// </summary>
    public const float FLICK_POS_START_Y = 80.0f; //フリック開始位置Y
    public const float FLICK_POS_START_W = 200.0f; //フリック開始位置W幅
    public const float FLICK_POS_START_H = 100.0f; //フリック開始位置H幅
    /// <summary>
    /// Width and height of the area used for flick attacks, separate from the start area above.
    /// </summary>
    public const float FLICK_POS_ATTACK_W = 45.0f; //フリック攻撃位置W幅
    public const float FLICK_POS_ATTACK_H = 45.0f; //フリック攻撃位置H幅

    /// <summary>
    /// Level 02 equals FLICK_DISTANCE_MAX (100), so the largest flick setting matches the sideways
    /// movement limit.
    /// </summary>
    public const float FLICK_DIS_LEVEL01 = 4.0f; //設定フリック幅通常
    public const float FLICK_DIS_LEVEL02 = 100.0f; //設定フリック幅超特大
    public const float FLICK_DISTANCE_MAX = 100.0f; //横移動距離

    //タップ
    public const float TAP_CHARA_STOP_FRAME = 10.0f; //タップ後の停止時間

    //コントローラー
    public const float PLAYER_TAME_POWER = 0.25f; //溜めスピード
    public const float PLAYER_POWER_KEEP_TIME = 3.0f; //溜め時間
    public const float PLAYER_ACCELE_SCALE = 0.05f; //加速力1
        /// <summary>
        /// Upper bound for acceleration that is built up through PLAYER_ACCELE_SCALE steps.
        /// </summary>
        public const float PLAYER_ACCELE_MAX = 12.0f; //加速度最大
    public const float PLAYER_ACCELE_SLOW_SCALE = 0.3f; //ぬめぬめ時の減速
    public const float PLAYER_KNOCK_BACK_POWER = 0.6f; //ノックバック度
    public const float PLAYER_ACCELE_DOWN_TIME = 0.5f; //加速力減少速度フレーム時間

    /// <summary>
    /// Movement speed scale runs from 0.7 to 1.0 in steps of 0.01, so 30 additions take it from the
    /// minimum to the maximum.
    /// </summary>
    public const float PLAYER_ACCELE_SCALE_MIN = 0.7f; //移動速度最小
    public const float PLAYER_ACCELE_SCALE_MAX = 1.0f; //移動速度最大
    public const float PLAYER_ACCELE_SCALE_ADD = 0.01f; //移動速度加算
    public const float PLAYER_ROT_SCALE = 2.0f; //回転疾走
    /// <summary>
    /// Both decay factors are below 1, so multiplying by them shrinks a value. For example, 10 ×
    /// 0.95 = 9.5, while 10 × 0.999 = 9.99.
    /// </summary>
    public const float PLAYER_ACCELE_DOWN_MIN = 0.95f; //加速度減衰最小
    public const float PLAYER_ACCELE_DOWN_MAX = 0.999f; //加速度減衰最大
    public const float PLAYER_MOVE_SCALE_X = 0.008f; //移動減衰比X
    public const float PLAYER_MOVE_SCALE_Z = 0.008f; //移動減衰比Z
    public const float PLAYER_ROT_ANGLE = 180.0f; //回転角度
    public const float DEGREE_MAX = 360.0f; //最大回転度

    /// <summary>
    /// Speeds for stopped, walking and dashing, in ascending order: 1, 3, 10.
    /// </summary>
    public const float PLAYER_STOP_ACCELE = 1.0f; //停止時の加速度
    public const float PLAYER_WALK_ACCELE = 3.0f; //配置時の移動速度
    public const float PLAYER_DASH_ACCELE = 10.0f; //配置時の移動速度

    //落下
    public const int PLAYER_FALL_DAMAGE = 20; //落下ダメージ
    public const float PLAYER_CONTROLER_Y = 0.8f; //プレイヤーのコントローラ中心位置Y
    public const float PLAYER_INIT_FALL_TIME = 0.4f; //落とされた時の落下時間
    /// <summary>
    /// Each re-jump adds 0.1 to its height, capped at 0.7 relative. At that rate seven additions
    /// reach the cap.
    /// </summary>
    public const float PLAYER_JUMP_ACCELE = 0.1f; //再ジャンプする時徐々に高く飛ぶように加算する
    public const float PLAYER_JUMP_MAX = 0.7f; //再ジャンプMAX上昇高時相対

    //ジェットパワー
    public const float PLAYER_JET_POWER_INIT = 0.1f; //ジェットパワー初期値
    public const float PLAYER_JET_POWER_DOWN = 0.001f; //ジェットパワー減少値

    //クリティカル
    public const float PLAYER_CRITICAL_AVR_SCALE = 0.001f; //クリティカル平均値に対する比率

    //クリティカルランク
    public const float PLAYER_CRITICAL_RANK1 = 0.6f; //クリティカルランク1
    /// <summary>
    /// Critical rank thresholds rise 0.6 &lt; 0.75 &lt; 0.9, so checks that take the highest
    /// matching rank must test them from the top down.
    /// </summary>
    public const float PLAYER_CRITICAL_RANK2 = 0.75f; //クリティカルランク2
    public const float PLAYER_CRITICAL_RANK3 = 0.9f; //クリティカルランク3
    public const float PLAYER_CRITICAL_DAMAGE = 1.5f; //クリティカルダメージ倍率

    public const float PLAYER_WARNING_UI_TIME = 1.5f; //危険度フレームの終了時間
    /// <summary>
    /// Warning ratio of life: 0.4 means at or under 40 percent.
    /// </summary>
    public const float PLAYER_WARNING_LIFE_SCALE = 0.4f; //危険度比率

    //スキル
    public const float PLAYER_SKILL_POWER_SCALE = 0.01f; //攻撃力に対するスキルパワー比
    /// <summary>
    /// Attack-up style skills scale with attack power by 0.01 (PLAYER_SKILL_POWER_SCALE).
    /// </summary>
    public const float PLAYER_ACTIVE_SKILL_ATTACK_WAIT = 0.05f; //アクティブスキルMAX頂点

    //プレイヤー
    //オート照準
    public const float PLAYER_AUTO_TARGET_TIME = 1.0f; //オート照準待機時間
    /// <summary>
    /// A movement smaller than 0.05 during the auto-aim wait still counts as moving, per its own
    /// comment.
    /// </summary>
    public const float PLAYER_AUTO_TARGET_MOVE = 0.05f; //オート照準待機中まだ移動とみなす移動分
    public const float PLAYER_AUTO_TARGET_DIS = 7.0f; //照準範囲

    //タップ時範囲
    public const float PLAYER_TAP_ATTACK_DIS = 4.0f; //タップ時攻撃範囲

    //パワーナップ
    public const float PLAYER_POWERUP_SKILL_TIME = 20.0f;

    //キャラ追跡
    public const int CHARA_CHASE_MAX = 5; //追跡できる最大数

    //バレッタ
    public const float PLAYER_DODCH_TIME = 3.0f; //持続時間
    public const float PLAYER_DODCH_GAUGE = 0.33f; //MAXズレた分消費される

    //コントロール幅ここ以上はちゃんと動いているかチェック
    public const float PLAYER_HOLD_DIS = 7.0f; //今いるところからここまでの距離以上離れたら動いているかチェックする
    /// <summary>
    /// Square of PLAYER_HOLD_DIS (7 × 7 = 49), for comparing against squared distances without a
    /// square root. Change both together.
    /// </summary>
    public const float PLAYER_HOLD_DIS_SQ = 49.0f; //今いるところからここまでの距離以上離れたら動いているかチェックする2乗

    //寿司
    public const float SUSHISTALL_HEAL_AVR = 0.05f; //寿司屋台回復値

    //アクティブスキル戻り値
    public const int PLAYER_ACTIVE_SKILL_RESULT_NON = 0; //何のスキルでもない
    /// <summary>
    /// Result codes 1 to 4 name specific active skills. 0 (NON) means no skill matched.
    /// </summary>
    public const int PLAYER_ACTIVE_SKILL_RESULT_ATTACK_UP = 1; //バーサーク
    public const int PLAYER_ACTIVE_SKILL_RESULT_DEFENSE_UP = 2; //ジャイアント
    public const int PLAYER_ACTIVE_SKILL_RESULT_SPEED_UP = 3; //消防士
    public const int PLAYER_ACTIVE_SKILL_RESULT_HEAL = 4; //回復薬

    /// <summary>
    /// キャラクター
    /// </summary>
    public const float CHARA_DUSH_EFFECT_TIME = 1.0f;

    //落下
    public const float CHARA_FALL_ACCELE = -0.1f;
    /// <summary>
    /// Fall values run downward: −0.2 is the lower limit, a sound plays at −2.5, and death comes at
    /// −10, with a 3-second safe window on continued falling.
    /// </summary>
    public const float CHARA_FALL_Y = -0.2f; //下がる下限値
    public const float CHARA_FALL_SOUND = -2.5f; //下がる際に音を鳴らす値
    public const float CHARA_FALL_DEAD = -10.0f; //継続落下死値
    public const float CHARA_FALL_SAFETIME = 3.0f; //継続落下安全時間

    //jet
    public const float CHARA_JETUP_ACCELE = 0.1f; //つかむ力

    //空中高さ
    public const float CHARA_SKY_HEIGHT = 0.2f; //空中判定値

    //落下地点hit
    public const float CHARA_FALL_CHECK_DIS = 0.5f;

    //落下時Y値
    public const float CHARA_FALL_REACTION_Y = -5.0f;

    //攻撃
    public const float CHARA_ATTACK_MOTION_DIS = 2.0f; //攻撃モーション判定

    //攻撃判定
    public const float CHARA_NPC_DAMAGE_DIS = 1.5f;

    //コントロール時P
    public const float CHARA_KNOCK_BACK_POWER = 0.2f;
    /// <summary>
    /// Knock-back starts at 0.2 and decays by × 0.9. Repeated multiplication takes 51 steps to fall
    /// below the 0.001 end value, because 0.2 × 0.9^51 ≈ 0.00093.
    /// </summary>
    public const float CHARA_KNOCK_BACK_POWERDOWN = 0.9f;
    public const float CHARA_KNOCK_BACK_POWEREND = 0.001f;

    //攻撃パワーダウン
    public const float CHARA_ATTACK_MOVE_POWERDOWN = 0.9f;
    /// <summary>
    /// Same 0.9 decay and 0.001 end threshold as the knock-back pair, applied to attack movement.
    /// </summary>
    public const float CHARA_ATTACK_MOVE_POWEREND = 0.001f;


    //敵キャラ
    //controler
    public const float CHARA_NPC_CONTROLER_Y = 0.7f; //敵キャラクターのコントローラ中心位置Y
    public const float CHARA_CONTROLLER_MOVE_SCALE = 50.0f; //移動施行速度調整値

    //見つけられなくなったらいなくなる死亡扱い
    public const float CHARA_DEAD_WAIT_TIME = 7.0f; //ダウン待機時間

    /// <summary>
    /// Rebirth after 30 seconds. The fade-out lasts 0.5 seconds before the body is removed.
    /// </summary>
    public const float CHARA_REBIRTH_TIME = 30.0f; //敵ソルジャー死亡から復活までの時間
    public const float CHARA_DELETE_TIME = 0.5f; //死体が消える前に半透明になりフェードアウトする時間

    //爆弾
    public const int CHARA_BOM_DAMAGE = 100; //爆弾ダメージ分

    //安全時間
    public const int CHARA_SAFE_STOP_TIME = 60; //ゲームで想定している60フレーム上の停止時間

    //出現距離
    public const float CHARA_EXP_DISTANCE = 100.0f;  //経験値出現距離
    public const float CHARA_SOUND_DISTANCE = 16.0f; //SE距離

    //攻撃バリエーション
    public const int CHARA_ATTACK_VARIATIONS = 3;

    /// <summary>
    /// Rebirth distance, given as a plain distance of 400 rather than a square.
    /// </summary>
    public const float CHARA_REBIRTH_DISTANCE = 400.0f;

    //ダメージ無効時間
    public const float CHARA_NODAMAGE_TIME_MAX = 20.0f;
    /// <summary>
    /// Invincibility times: 20 is the overall cap, 10 is the cap per setting, and 2 and 0.5 are the
    /// down and normal amounts.
    /// </summary>
    public const float CHARA_NODAMAGE_SET_MAX = 10.0f;
    public const float CHARA_NODAMAGE_DOWN = 2.0f;
    public const float CHARA_NODAMAGE_NORMAL = 0.5f;

    //敵カメラ
    public const float ENEMY_ROT_ROUND_MAX = 360.0f; //一周

    //ひるみ
    public const float ENEMY_FLINCH_RECOVERY_RATE = 5.0f; //ひるみやりきりん回復比率

    //バトル中の変化有効時間
    public const float ENEMY_WEIGHT_RATE = 100.0f; //弱体比率
    /// <summary>
    /// Base of 10, paired with ENEMY_WEIGHT_RATE of 100 for weakening.
    /// </summary>
    public const float CHARA_WEIGHT_BASE = 10.0f; //弱体ベース値

    /// <summary>
    /// リバイブスキル
    /// </summary>
    public const float CHARA_GUARD_TIME = 3.0f; //グート無敵時間

    /// <summary>
    /// 孤児スキル
    /// </summary>
    public const float MAKEY_SKILL_TIME = 5.0f; //巻き戻し時間

    //遠距離攻撃
    public const float LONG_ATTACK_TIME_MAX = 999.9f; //最大攻撃回数
    /// <summary>
    /// LONG_ATTACK_TIME_MAX of 999.9 sits above the 500 normal count. Both are floats although the
    /// comments describe counts.
    /// </summary>
    public const float LONG_ATTACK_TIME = 500.0f; //遠距離武器攻撃回数
    public const float LONG_ATTACK_DELAY = 0.3f; //銃最大連射

    //ドロー
    public const int DRAW_PAFORMANCE_MAX1 = 10; //ターゲットサーチ演出数
    /// <summary>
    /// Two separate caps: 10 for search effects and 13 for display effects.
    /// </summary>
    public const int DRAW_PAFORMANCE_MAX2 = 13; //ターゲット表示演出数


    /// <summary>
    /// カメラ
    /// </summary>
    //高さ
    public const float CAMERA_TARGET_OFFSET_Y = 12.5f;
    //距離
    public const float CAMERA_TARGET_OFFSET_Z = 15.0f;

    //高さ
    public const float CAMERA_TARGET_OFFSET_HY = 12.5f;
    //距離
    public const float CAMERA_TARGET_OFFSET_HZ = 15.0f;

    //カメラ変化値
    public const float CAMERA_CHANGE_DISTANCE_SQ = 49.0f;

    //カメラ移動スケール
    public const float CAMERA_MOVE_SCALE_HI = 0.8f;
    /// <summary>
    /// Two camera follow scales, high 0.8 and low 0.2. CAMERA_CHANGE_DISTANCE_SQ is 49, the square
    /// of 7.
    /// </summary>
    public const float CAMERA_MOVE_SCALE_LW = 0.2f;

    //カメラ移動単位調整
    public const float CAMERA_MOVE_STOP = 0.001f;

    /// <summary>
    /// ボス演出
    /// </summary>
    //開始位置
    public const float CAMERA_BOSS_START_POSX = -3.0f;
    /// <summary>
    /// The boss camera moves from (−3, 5, 10) to the end position (−1, 2, 7) and looks at (0, 1.6,
    /// 1.2).
    /// </summary>
    public const float CAMERA_BOSS_START_POSY = 5.0f;
    public const float CAMERA_BOSS_START_POSZ = 10.0f;

    //終了設置
    public const float CAMERA_BOSS_END_POSX = -1.0f;
    public const float CAMERA_BOSS_END_POSY = 2.0f;
    public const float CAMERA_BOSS_END_POSZ = 7.0f;

    //注視点設置
    public const float CAMERA_BOSS_END_LOKX = 0.0f;
    public const float CAMERA_BOSS_END_LOKY = 1.6f;
    public const float CAMERA_BOSS_END_LOKZ = 1.2f;

    /// <summary>
    /// ショップ
    /// </summary>
    //ショップチェイス
    public const float SHOP_CHARA_CHASE_DIS = 2.0f;
    /// <summary>
    /// Near band for chasing is 1 to 2. Beyond 20 counts as over the chase distance, and 10 is the
    /// warp distance.
    /// </summary>
    public const float SHOP_CHARA_CHASE_NEAR_MIN = 1.0f;
    public const float SHOP_CHARA_CHASE_NEAR_MAX = 2.0f;
    public const float SHOP_CHARA_CHASE_OVER = 20.0f;
    public const float SHOP_CHARA_WARP_DIS = 10.0f;

    public const float SHOP_CHARA_CHASE_RUN_SPEED = 0.1f;

    /// <summary>
    /// Panic lasts 7 seconds at run speed 0.03 and ends within 5 units. The walk speed is also
    /// 0.03.
    /// </summary>
    public const float SHOP_CHARA_PANIC_TIME = 7.0f;
    public const float SHOP_CHARA_PANIC_RUN_SPEED = 0.03f;
    public const float SHOP_CHARA_PANIC_END_DIS = 5.0f;

    public const float SHOP_CHARA_WALK_SPEED = 0.03f;


    //限界数
    public const int SHOP_CHARA_VIP_EAT_MAX = 10;
    /// <summary>
    /// VIP characters may eat up to 10, others up to 3.
    /// </summary>
    public const int SHOP_CHARA_EAT_MAX = 3;

    public const float SHOP_CHARA_EAT_TIME = 5.0f;

    //座る距離
    public const float SHOP_SIT_DISTANCE = 5.0f;

    //自宅帰宅距離
    public const float SHOP_CHARA_HOME_DIS = 2.0f;

    //女の子ファイト
    public const float SHOP_GIRL_FIGHT_DIS = 5.0f;

    //Sq
    public const float SHOP_CHARA_HOME_DIS_SQ = 4.0f;
    /// <summary>
    /// Each _SQ constant is the square of its plain partner above: 2→4, 1→1, 2→4, 20→400, 5→25,
    /// 10→100, 5→25, 5→25, and HOME 2→4. Editing one side alone makes the two disagree.
    /// </summary>
    public const float SHOP_CHARA_CHASE_DIS_SQ = 4.0f;
    public const float SHOP_CHARA_CHASE_NEAR_MIN_SQ = 1.0f;
    public const float SHOP_CHARA_CHASE_NEAR_MAX_SQ = 4.0f;
    public const float SHOP_CHARA_CHASE_OVER_SQ = 400.0f;
    public const float SHOP_CHARA_PANIC_END_DIS_SQ = 25.0f;
    public const float SHOP_CHARA_WARP_DIS_SQ = 100.0f;
    public const float SHOP_SIT_DISTANCE_SQ = 25.0f;
    public const float SHOP_GIRL_FIGHT_DIS_SQ = 25.0f;

    public const int ENEMY_PRE_ATTACK_FRAME = 5;

    //floorダメージ
    public const int PLAYER_DAMAGE_FLOOR = 2;
    /// <summary>
    /// Floor damage is 2 per hit, with a 1.5 interval.
    /// </summary>
    public const float CHARA_DAMAGE_FOOR_TIME = 1.5f; //ダメージフロア一秒毎のダメージ

    //スーケート
    public const float PLAYER_SKATE_STOP_RATE = 0.9f; //スーケート伝染率

    //召喚
    public const float OBJ_HOUSE_ATTACK_DIS = 18.0f;

    //要塞
    public const float OBJ_STRONG_POINT_ATTACK_DIS = 8.0f;

    //兵士仕事
    public const int SOLDIER_TYPE_NEAR_ATTACK = 0; //兵士近接
    /// <summary>
    /// Soldier types are 0 to 2. TYPE_MAX (3) is their count, usable as an array size or loop
    /// bound.
    /// </summary>
    public const int SOLDIER_TYPE_FAR_ATTACK = 1; //兵士遠距離
    public const int SOLDIER_TYPE_REPAIR = 2; //兵士修復
    public const int SOLDIER_TYPE_TYPE_MAX = 3; //兵士種類数

    /// <summary>
    /// Interval of 100 between aura effects. Attack hit detection is delayed by 5.
    /// </summary>
    public const int POWER_EFFECT_MARKER = 100; //オーラエフェクト間隔
    public const int ATTACK_EFFECT_DELAY = 5; //攻撃判定が遅くなる値
    public const float CHARA_FOOT_EFFECT_TIME = 0.6f; //足音時間

    /// <summary>
    /// 狩りギルド　修正可能パラメータ
    /// </summary>
    public const int CHARA_PARAM_LIFE_MIN = 0;                  // LIFE下限
    /// <summary>
    /// Editable parameter bounds: life, attack and defense may reach 0, but damage has a floor of
    /// 1, so every hit still deals at least 1.
    /// </summary>
    public const int CHARA_PARAM_LIFE_MAX = 99999;              // LIFE上限
    public const int CHARA_PARAM_ATTACK_MIN = 0;                // 攻撃力下限
    public const int CHARA_PARAM_ATTACK_MAX = 99999;            // 攻撃力上限
    public const int CHARA_PARAM_DEFENSE_MIN = 0;               // 防御力下限
    public const int CHARA_PARAM_DEFENSE_MAX = 99999;           // 防御力上限
    public const int CHARA_PARAM_DAMAGE_MIN = 1;               // ダメージ下限
    public const int CHARA_PARAM_DAMAGE_MAX = 99999;            // ダメージ上限

    /// <summary>
    /// RGBA colors with full alpha: magenta for poison, yellow for electric, red for damage.
    /// </summary>
    public static Vector4 PL_COL_POISON = new Vector4(1.0f, 0.0f, 1.0f, 1.0f);
    public static Vector4 PL_COL_ELECTRIC = new Vector4(1.0f, 1.0f, 0.0f, 1.0f);
    public static Vector4 PL_COL_DAMAGE = new Vector4(1.0f, 0.0f, 0.0f, 1.0f);
}
