/*
 * Keeps the player's combat state in static fields that any script can read or set: attack timing
 * and the three-step attack pattern, power charge, skill flags and gauges, damage and knockback,
 * and floor gimmick flags. Init puts the fields back to their declared starting values. Per-frame
 * updaters such as UpdatePlayerAttackWait, UpdatePlayerAttackVariationTime, UpdatePlayerGimmick
 * and UpdateKnockbackTime count down or refresh values using GlobalParam.s_DeltaTime. Several
 * helpers reach into CharaManager, GameParam and ActionCamera to act on the current player.
 */
using UnityEngine;

//----------------------------------
// キャラユーティリティ
//----------------------------------
public static class CharaUtil
{
    static private bool s_bPlayerRunning            = false;    // 走っているかのフラグ
    static private int s_nPlayerAttack              = 0;        // 攻撃フラグナンバー
    static private int s_nPlayerAttackVariations    = 0;        // プレイヤーの攻撃パターン
    /// <summary>
    /// Guards NextPlayerAttackVariations so the pattern advances at most once between calls to
    /// ResetPlayerAttackVariations.
    /// </summary>
    static private bool s_bUpdateAttackVariations   = false;    // 1回しか更新しない
    static private float s_fPlayerAttackWait        = 0.0f;
    static private float s_fPlayerAttackWaitMax     = 0.5f;
    static private float s_fPlayerAttackVariationTime = 0.0f;


    //---------------------------------------
    // 初期化
    //---------------------------------------
    static public void Init()
    {
        s_bPlayerRunning            = false;
        s_nPlayerAttack             = 0;
        s_nPlayerAttackVariations   = 0;
        s_bUpdateAttackVariations   = false;
        s_fPlayerAttackWait         = 0.0f;
        s_fPlayerAttackWaitMax      = 0.5f;
        s_bPlayerAttackChase        = false;
        s_fPlayerPowerCharge        = 0.0f;
        s_fPlayerSwingDis           = 0.0f;
        s_fPlayerHitDis             = 0.0f;
        s_fPlayerHitDisOffset       = 1.0f;
        s_fPlayerAttackScale        = 1.0f;
        s_bPlayerDamage             = false;
        s_bPlayerDown               = false;
        s_bPowerAttack              = false;
        s_vPlayerDamageVector       = Vector3.zero;
        s_nPlayerAttackEffect       = 0;
        s_bPlayerSlow               = false;
        s_bPlayerDamageFloor        = false;
        s_bPlayerSkate              = false;
        s_bPlayerCrack              = false;
        s_fKnockbackTime            = 0.0f;
        // A new array, so both skill flags start false.
        s_bPlayerSkill              = new bool[2];
        s_fPlayerAttackVariationTime= 0.0f;
        s_fPlayerWarningUI          = 0.0f;
    }

    //--------------------------------
    // プレイヤーの走っているかのフラグ
    //---------------------------------
    static public void SetPlayerRunning( bool bFlag ) { s_bPlayerRunning = bFlag; }
    static public bool GetPlayerRunning(){ return s_bPlayerRunning; }

    //--------------------------------------
    // プレイヤーのスキルが発動中かどうか
    //--------------------------------------
    static public bool IsPlayerActiveSkill()
    {
        bool bRet = false;
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        if( cPlayer != null )
        {
            if( cPlayer.IsActionSkill() )
            {
                bRet = true;
            }
        }
        return bRet;
    }
    //--------------------------------
    // プレイヤーの攻撃フラグ
    //---------------------------------
    static public void SetPlayerAttack( bool bFlag )
    {
        // An attack registers only after the wait has run out, and registering starts a new wait.
        // Holding the button therefore fires once per wait: every 0.5 s by default, or every 0.05
        // s while an active skill runs.
        if( bFlag )
        {
            if( !IsPlayerAttackWait() )
            {
                s_nPlayerAttack = 1;
                // 攻撃待機時間の設定
                bool bActiveSkill = IsPlayerActiveSkill();
                SetPlayerAttackWait(bActiveSkill);
            }
        }
        else { s_nPlayerAttack = 0; }
    }

    static public bool GetPlayerAttack(){ return (s_nPlayerAttack > 0) ? true : false; }

    // プレイヤーの攻撃パターン
    // 更新の最初にリセットする処理
    static public void ResetPlayerAttackVariations() { s_bUpdateAttackVariations = false; }
    // パターンを進める
    static public void NextPlayerAttackVariations()
    {
        // Cycles 0, 1, 2, 0 and restarts the 1-second idle timer; a second call before
        // ResetPlayerAttackVariations does nothing.
        if( !s_bUpdateAttackVariations )
        {
            s_fPlayerAttackVariationTime = 1.0f;
            s_nPlayerAttackVariations += 1;
            if( s_nPlayerAttackVariations >= 3 ) { s_nPlayerAttackVariations = 0; }
            s_bUpdateAttackVariations = true;
        }
    }

    //攻撃のボタンを押しつづけた時の間隔の設定
    static public void SetPlayerAttackWaitMax( float fTime ) { s_fPlayerAttackWaitMax = fTime; }
    // 攻撃間隔
    static public void SetPlayerAttackWait( bool bActiveSkill )
    {
        // Does nothing while a wait is still running, so a running wait is never extended or
        // shortened.
        if( s_fPlayerAttackWait <= 0.0f )
        {
            // プレイヤーのスキルが発動中だったら待機時間が少ない
            if( bActiveSkill ) { s_fPlayerAttackWait = 0.05f; }
            else { s_fPlayerAttackWait = s_fPlayerAttackWaitMax; }
        }
    }

    // プレイヤー攻撃バリエーションに応じたノックバックの威力値を取得
    static public float GetPlayerAttackVariationPower( CharaPlayerData cPlayerDB )
    {
        if( cPlayerDB != null )
        {
            int n = s_nPlayerAttackVariations;
            // Only patterns 0 to 2 index the knockback table; a null data object gives 1.0.
            if( n >= 0 && n < 3 ) { return cPlayerDB.GetKnockbackPower( n ); }
        }
        return 1.0f;
    }

    //攻撃
    static public void UpdatePlayerAttackWait()
    {
        // The value can end slightly below zero, which IsPlayerAttackWait treats as finished.
        if( s_fPlayerAttackWait > 0.0f ) { s_fPlayerAttackWait -= GlobalParam.s_DeltaTime; }
    }
    static public bool  IsPlayerAttackWait(){ return (s_fPlayerAttackWait > 0.0f)? true : false; }

    // プレイヤーが攻撃しなかったら
    static public void UpdatePlayerAttackVariationTime()
    {
        // After 1 s with no pattern advance, the pattern is pinned at 2, so the next
        // NextPlayerAttackVariations wraps it to 0 and the combo restarts from the first pattern.
        if( s_fPlayerAttackVariationTime > 0.0f )
        {
            s_fPlayerAttackVariationTime -= GlobalParam.s_DeltaTime;
        }
        else
        {
            s_fPlayerAttackVariationTime = 0.0f;
            s_nPlayerAttackVariations = 2;
        }
    }

    //プレイヤーのHP減ってきたら
    static private float s_fPlayerWarningUI = 0.0f;
    static public void UpdatePlayerUI( int nLife, int nLifeMax )
    {
        // 命が一定値以下になったら
        float fWarningLine = nLifeMax * 0.4f;
        // The line is 40% of max, truncated: a max of 250 gives 100, so life of 99 or less counts
        // as low.
        if ( nLife < (int)fWarningLine )
        {
            // The timer starts at 0, so the warning shows on the first low frame and then every
            // 1.5 s. Leaving the low range zeroes the timer, so a later drop shows at once. The
            // life warning event fires on every low frame.
            s_fPlayerWarningUI -= GlobalParam.s_DeltaTime;
            if( s_fPlayerWarningUI < 0.0f )
            {
                s_fPlayerWarningUI = 1.5f;
                BattleUIManager.ShowPlayerAnim( EPLAYERINFO_ANIM_TYPE.ePLAYER_WARRING );
            }
            OccurEventUtility.OccurrenceWarningLife();
        }
        else if( s_fPlayerWarningUI > 0.0f ) { s_fPlayerWarningUI = 0.0f; }
    }

    //--------------------
    // 今の攻撃パターン
    //--------------------
    static public int GetPlayerAttackVariations(){ return s_nPlayerAttackVariations; }

    //--------------------
    // スキル処理
    //--------------------
    static private bool[] s_bPlayerSkill = new bool[2];

    // スキルのセット
    static public bool SetPlayerSkill( int nIndex, bool bFlag )
    {
        // 発動できるか確認
        if( !CharaManager.CheckSkillAction() ){ return false; }

        // Once the check passes, true is returned even if nIndex is past the array and nothing was
        // stored.
        if( nIndex < s_bPlayerSkill.Length ) { s_bPlayerSkill[nIndex] = bFlag; }

        return true;
    }
    static public bool GetPlayerSkill( int nIndex )
    {
        if( nIndex < s_bPlayerSkill.Length ) { return s_bPlayerSkill[nIndex]; }
        return false;
    }

    //--------------------
    // 回避処理
    //--------------------
    // 回避アクションに移行
    static public bool StartDodge()
    {
        // 発動できるか確認
        if( !CharaManager.CheckDodgeAction() ){ return false; }

        // Starting a dodge empties the dodge gauge and puts the camera into dodge mode;
        // PlayerActionDodge is the separate call that makes the player act.
        GameParam.SetPlayerDodgeGauge( 0.0f );
        ActionCamera.EasySetDodge( true );
        return true;
    }
    // プレイヤーに回避を指示を送る
    static public void PlayerActionDodge()
    {
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        if( cPlayer != null ) { cPlayer.ActionDodge(); }
    }

    //------------------
    // 攻撃の追尾
    //------------------
    // 追尾有効
    static private bool s_bPlayerAttackChase = false;
    static public void SetPlayerAttackChase(bool bFlag){ s_bPlayerAttackChase = bFlag; }
    static public bool GetPlayerAttackChase(){ return s_bPlayerAttackChase; }

    //--------------------
    // プレイヤーのダメージ
    //--------------------
    static private bool s_bPlayerDamage = false;
    static public void SetPlayerDamageFlag( bool bFlag ) { s_bPlayerDamage = bFlag; }
    static public bool GetPlayerDamageFlag(){ return s_bPlayerDamage; }

    static private bool s_bPlayerDown = false;
    static public void SetPlayerDownFlag( bool bDown ) { s_bPlayerDown = bDown; }
    static public bool GetPlayerDownFlag() { return s_bPlayerDown; }

    static private Vector3 s_vPlayerDamageVector = Vector3.zero;
    /// <summary>
    /// Stored scaled by the growth value that GameParam returns for 9.
    /// </summary>
    static public void SetPlayerDamageVector( ref Vector3 rvDir ) { s_vPlayerDamageVector = rvDir * GameParam.GetScalePlayerGrowUp(9); }
    static public Vector3 GetPlayerDamageVector() { return s_vPlayerDamageVector; }


    //------------------
    // プレイヤーの強攻撃
    //------------------
    static private float s_fPlayerPowerCharge = 0.0f;   // プレイヤの強攻撃のチャージ時間

    // プレイヤの強攻撃のチャージ時間の増加
    static public void AddPlayerPowerCharge()
    {
        s_fPlayerPowerCharge += GlobalParam.s_DeltaTime;
        // Capped at 0.25 s; at 60 frames per second, about 15 charging frames reach the cap that
        // IsPlayerPowerCharge checks.
        if( s_fPlayerPowerCharge > 0.25f ) { s_fPlayerPowerCharge = 0.25f; }
    }
    // プレイヤの強攻撃のチャージ時間が最大かどうか
    static public bool IsPlayerPowerCharge() { return s_fPlayerPowerCharge >= 0.25f; }
    // プレイヤがパワーアタックをしているか
    static private bool s_bPowerAttack = false;
    static public bool GetPlayerPowerAttack() { return s_bPowerAttack; }
    static public void SetPlayerPowerAttack( bool bFlag ) { s_bPowerAttack = bFlag; }
    // チャージを0に
    static public void ResetPlayerPowerCharge() { s_fPlayerPowerCharge = 0.0f; }

    //---------------------
    // Touchパネルが変わったのでスケール変更用
    //---------------------
    static public float GetScreenScaleY( float fScreenY )
    {
        // Scales from a 237 by 412 layout to the current screen: on a screen 824 pixels tall, a Y
        // of 100 becomes 200.
        return fScreenY * (float)Screen.height / 412.0f;
    }
    static public float GetScreenScaleX( float fScreenX )
    {
        return fScreenX * (float)Screen.width / 237.0f;
    }

    //-----------------
    // プレイヤーの攻撃エフェクト
    //-----------------
    static private int s_nPlayerAttackEffect = 0;
    static public void SetPlayerAttackEffect( int nNum ) { s_nPlayerAttackEffect = nNum; }
    static public int GetPlayerAttackEffect(){ return s_nPlayerAttackEffect; }

    //-----------------
    //プレイヤーが滑っているか
    //-----------------
    static private bool s_bPlayerSlow = false;
    static private bool s_bPlayerDamageFloor = false;
    static private bool s_bPlayerSkate = false;
    static public bool GetPlayerSlow(){ return s_bPlayerSlow; }
    static public bool GetPlayerDamageFloor(){ return s_bPlayerDamageFloor; }
    static public bool GetPlayerSkate(){ return s_bPlayerSkate; }
    static private bool s_bPlayerCrack = false;
    static public bool GetPlayerCrack() { return s_bPlayerCrack; }

    //プレイヤがギミックの上に乗っているかを毎回チェックする
    static public void UpdatePlayerGimmick()
    {
        // The flags below keep their last values while the map or player is missing or the player
        // is in viewer status.
        MapManager cMap = MapManager.s_cInstance;
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        //プレイヤー状態
        if( cMap != null && cPlayer != null && cPlayer.GetStatus() != ECHARA_STATUS.eVIEWER )
        {
            Vector3 vPos = cPlayer.m_vPos;
            s_bPlayerSlow = cMap.CheckSlowGimmick( vPos );
            s_bPlayerDamageFloor = cMap.CheckDamageGimmick( vPos );
            s_bPlayerSkate = cMap.CheckSlipGimmick( vPos );
            s_bPlayerCrack = cMap.CheckCrackGimmick(vPos);
        }
    }

    //---------------
    // 攻撃判定処理
    //---------------
    //Vector3で指定した角度が入っているか判定 (引数3:2つのベクトル間の角度でチェック 90度以内なら正)
    static public bool CheckDirection ( Vector3 cVec1, Vector3 cVec2, float fCheckAngle = 90.0f )
    {
        // Vector3.Angle is unsigned, 0 to 180, so the test is symmetric and the limit inclusive:
        // with 90, perpendicular vectors pass.
        float fAngle = Vector3.Angle( cVec1, cVec2 );
        if ( fAngle <= fCheckAngle ) { return true; }
        return false;
    }

    //-----------------------
    // 攻撃時のヒットSE再生
    //-----------------------
    static public void PlayPlayerAttackSE()
    {
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        if( cPlayer != null )
        {
            SoundLabel.SE eLabel = cPlayer.GetDamageSE();
            // The station_kick label is swapped for DAMAGE01; any other label plays unchanged.
            if( eLabel != SoundLabel.SE.station_kick )
            {
                SoundManager.EasyPlaySE( eLabel, cPlayer.GetGameObject(), true, 0 );
            }
            else
            {
                SoundManager.EasyPlaySE( SoundLabel.SE.DAMAGE01, cPlayer.GetGameObject(), true, 0 );
            }
        }
    }
    
    //-----------------------
    // 攻撃スイング距離設定
    // プレイヤー用
    //-----------------------
    static private float s_fPlayerSwingDis  = 0.0f;
    static private float s_fPlayerHitDis    = 0.0f;
    static private float s_fPlayerHitDisOffset = 1.0f; // 判定距離オフセット
    static private float s_fPlayerAttackScale = 1.0f; // 攻撃倍率

    static public void SetupPlayerSwingDis( float fDis ) { s_fPlayerSwingDis = fDis; }
    static public float GetPlayerSwingDis() { return s_fPlayerSwingDis; }

    static public void SetupPlayerHitDis( float fDis ) { s_fPlayerHitDis = fDis; }
    static public float GetPlayerHitDis() { return s_fPlayerHitDis; }

    // 距離にかけるスケール
    static public void SetPlayerHitDisOffset( float fScale = 1.0f ) { s_fPlayerHitDisOffset = fScale; }
    static public float GetPlayerHitDisOffset() { return s_fPlayerHitDisOffset; }

    static public void SetPlayerAttackScale( float fAttackScale = 1.0f ) { s_fPlayerAttackScale = fAttackScale; }
    static public float GetPlayerAttackScale() { return s_fPlayerAttackScale; }

    // 攻撃される側
    //-------------------------------
    // プレイヤーが攻撃時の吹っ飛ばし
    //-------------------------------
    static public void SetPlayerHitAction()
    {
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();

        if( cPlayer != null )
        {
            int nType = cPlayer.GetWeaponHitType();
            //強攻撃
            if( nType == 1 )
            {
                // 加速度ベクトルを取得
                //アクセルをそのまま引数として入れると仕様があれだから
                Vector3 vAccel;
                // Camera acceleration X/Y is mapped onto ground X/Z, normalized and scaled to 0.1,
                // so the push has a fixed length whatever the input strength.
                vAccel.x = ActionCamera.GetAccele().x;
                vAccel.y = 0.0f;
                vAccel.z = ActionCamera.GetAccele().y;
                vAccel.Normalize();
                vAccel *= 0.1f;
                cPlayer.SetForceMove( ref vAccel );
                cPlayer.SetStatus( ECHARA_STATUS.eMOVE );
                // Starts the knockback that UpdateKnockbackTime counts down for hit type 1.
                s_fKnockbackTime = 0.1f;
                ActionCamera.ForceStop();
            }
            else if( nType == 2 )
            {
                ActionCamera.ForceStop();
            }
            else
            {
                // Hit types other than 1 and 2 slow the camera instead of stopping it.
                ActionCamera.ForceSlow( 0.3f );
            }

            // Both skill gauges charge on every hit the player lands, whatever the hit type.
            UpdateSkillGauge( 0 );
            UpdateSkillGauge( 1 );
        }
    }

    // ゲージの更新
    static public void UpdateSkillGauge( int nActiveSkillNo )
    {
        float fCharge = 0.0f;
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        if( cPlayer != null )
        {
            fCharge = cPlayer.GetActiveSkillCharge( nActiveSkillNo );
        }

        float fGauge    = GameParam.GetPlayerSkillGauge( nActiveSkillNo );
        fGauge          += fCharge;
        // Clamped to 0..1, so a gauge of 0.9 plus a charge of 0.25 stores 1.0. With no player the
        // charge is 0, but the gauge is still clamped and written back.
        UtilMath.ClipValue( ref fGauge, 0.0f, 1.0f );
        GameParam.SetPlayerSkillGauge( nActiveSkillNo, fGauge );
    }

    // スキルゲージの値のリセット
    static public void ResetSkillGauge( int nActiveSkillNo )
    {
        //成長
        float fScale = GameParam.GetScalePlayerGrowUp( 14 );
        // ランダム値
        if ( fScale > 1.0f )
        {
            // A growth scale above 1 becomes a chance of a full gauge: 1.3 gives about a 30%
            // chance of 1.0 instead of 0.
            float fRandom = fScale - 1.0f; //確率
            // どっちかにする
            if( Random.value <= fRandom)
            {
                GameParam.SetPlayerSkillGauge( nActiveSkillNo, 1.0f );
                return;
            }
        }

        // ゲージを0
        GameParam.SetPlayerSkillGauge( nActiveSkillNo, 0.0f );
    }

    // ノックバックの時間
    static private float s_fKnockbackTime = 0.0f;
    // ノックバックの更新
    static public bool UpdateKnockbackTime()
    {
        CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        if( cPlayer != null )
        {
            // Only hit type 1 waits; any other type, or no player, reports the knockback as
            // finished at once.
            int nType = cPlayer.GetWeaponHitType();
            //強攻撃時の処理
            if ( nType == 1 )
            {
                s_fKnockbackTime -= GlobalParam.s_DeltaTime;
                // With 0.1 s set and frames of 1/60 s, this returns false for about six frames
                // before returning true.
                if( s_fKnockbackTime < 0.0f )
                {
                    s_fKnockbackTime = 0.0f;
                    return true;
                }
                return false;
            }
        }
        return true;
    }

    //==============================
    // スキルの攻撃力をスケール
    //==============================
    static public float GetPlayerSkillAttackAttr( int nAttribute )
    {
        //attack, import, skill
        float fRate = GameParam.GetAttributeAttackGrowUp( nAttribute ) * 
                    GameParam.GetAttributeAttackGrowUp( 7 ) *
                    CharaManager.GetPlayerStrongAttrAttack();
        // The product of the attribute's growth, the growth stored under 7, and the player's
        // strong-attribute attack rate, which unlike the defense version takes no attribute.
        return fRate;
    }
    static public float GetPlayerSkillDefenseAttr( int nAttribute )
    {
        // defence, import, skill
        float fRate = GameParam.GetAttributeDefenseGrowUp( nAttribute ) * 
                    GameParam.GetAttributeDefenseGrowUp( 7 ) *
                    CharaManager.GetPlayerStrongAttrDefesce( nAttribute );
        return fRate;
    }
    static public float GetPlayerSkillConditionAvrage( int nCondition )
    {
        float fRate = GameParam.GetStopConditionGrowUp( nCondition ) * 
                    GameParam.GetStopConditionGrowUp( 8 ) * // フィールド適合度として８を入れる
                    CharaManager.GetPlayerStrongConditionAvr( nCondition );
        return fRate;
    }
}
