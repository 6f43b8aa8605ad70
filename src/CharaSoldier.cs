/*
 * Runs a soldier that targets live enemy characters and selected map strong points, built on
 * CharaEnemy's behaviour. Start collects the player references and the controller, then sets the
 * level to 1. Each Update first plays the entry descent, and only once that finishes hands control
 * to the base update. Targeting replaces the base list with live enemies plus chosen strong
 * points. The player-guarding AI adds a sidestep around other soldiers doing the same task, and
 * LevelUp rebuilds the stat multipliers from the current level.
 */
using UnityEngine;

//----------------------------------------------------------
// 汎用兵士クラス
//----------------------------------------------------------
public class CharaSoldier : CharaEnemy
{
    private float m_fEntrySceneTime        = 0.0f; // 演出カウント用

    private int m_nLevel                    = 1;    // レベル

    //-----------------------------------------------------
    // レベルアップ
    //-----------------------------------------------------
    public void LevelUp()
    {
        // The rates are rebuilt from 1.0 each time, not compounded; at level 1 they give move
        // 1.05, attack/defense/HP 1.2 and attack delay 1/1.1, about 0.91.
        m_fMoveRate     = 1.00f + 0.05f * m_nLevel; // 移動速度の倍率
        m_fAttackRate   = 1.00f + 0.20f * m_nLevel; // 攻撃力の倍率
        m_fDefRate      = 1.00f + 0.20f * m_nLevel; // 防御力の倍率
        m_fHPRate       = 1.00f + 0.20f * m_nLevel; // HPの倍率
        m_fAttackDelayRate = 1.0f / (1.00f + 0.10f * m_nLevel); // 攻撃間隔の倍率

        // Truncated to int: a base Life of 100 at HP rate 1.2 gives 120.
        int nBaseHP     = (int)( m_cParamDB.Life * m_fHPRate );

        // レベルアップ時はHPが回復する仕様
        SetLife( GetLife() + nBaseHP - GetLifeMax() );
        // Life was already raised by the growth in max: life 80 of max 100 with a new max of 120
        // becomes 100, keeping the 20 missing. SetLife must come first so GetLifeMax still returns
        // the old max.
        SetLifeMax( nBaseHP );

        // Incremented after the rates are set, so the rates always use the level from before the
        // increment.
        m_nLevel++;
    }

    //-----------------------------------------------------
    // レベルを取得する
    //-----------------------------------------------------
    public int GetLevel() { return m_nLevel; }

    //-----------------------------------------------------
    // リプレイ再生用レベル設定
    //-----------------------------------------------------
    public void SetLevelUp( int nLevel )
    {
        // Stored one lower so that LevelUp applies the rates for nLevel-1 and leaves m_nLevel at
        // nLevel; SetLevelUp(3) gives HP rate 1.4 and level 3.
        m_nLevel = nLevel - 1;
        LevelUp();
    }

    //----------------------------
    // スタート関数
    //----------------------------
    public override void Start()
    {
        StartBase( ECHARA_TYPE.eSOLDIER );
        m_eStatus           = ECHARA_STATUS.eMOVE;
        m_cPlayer           = CharaManager.GetPlayerGameObj();
        m_cPlayerChara      = CharaManager.GetPlayerChara();
        m_cCharaController  = (CharacterController)m_cGameObject.GetComponent( typeof(CharacterController));
        m_fAIAttackTime     = 0.0f;
        m_fDeadCnt          = 0.0f;
        m_nStopFlag         = 60;
        m_bDamageChace      = false;
        m_vInitPos          = m_cGameObject.transform.position; // 初期位置の取得
        StartAI( m_eAIType );

        // Set after StartAI, so the first LevelUp uses the level 1 rates.
        m_nLevel = 1;
    }

    //----------------------------
    // 更新関数
    //----------------------------
    public override void Update()
    {
        // 出来ればEnemyのUpdate関数に処理を流したくない
        if( UpdateEntryScene() ) { return; }

        base.Update();
    }

    //-----------------------------------------------
    // 動き
    //-----------------------------------------------
    protected override void UpdateMove()
    {
        // 全キャラの動きを止める
        if( CharaManager.GetAllForceStop() )
        {
            m_eStatus = ECHARA_STATUS.eFORCE_STOP;
            return;
        }

        // プレイヤーがいない
        if( m_cPlayerChara == null || m_cPlayer == null ) { return; }
        // プレイヤーが転んでいる
        if( m_cPlayerChara.IsFall() ) { return; }
        // 自分が転んでいる
        if( IsFall() ) { return; }

        UpdateAI();
    }

    //-----------------------------------------------
    // ＡＩ行動:プレイヤーを守る
    //-----------------------------------------------
    protected override void UpdateAI_AppPlayer()
    {
        if( m_cCharaController == null ) { return; }

        // Position before the base AI moves the soldier; the sidestep starts from here.
        Vector3 vPos = m_vPos;
        MapManager cMap = MapManager.s_cInstance;
        if( cMap == null ) { return; }

        base.UpdateAI_AppPlayer();
        // A zero last direction means no step was taken, so there is nothing to steer.
        if( m_vOldDir == GlobalParam.vZero ) { return; } // 動いた後

        // 湯船の敵とプレイヤーの間に出しゃばらないように動く
        float fCheckLength  = 0.7f;    //１マス分
        // Squared XZ distance from this soldier's pre-move position to the player; a guarding
        // soldier nearer the player than this counts as in the way.
        Vector3 vLength     = m_cPlayerChara.m_vPos - vPos;
        float fLengthCheckSQ = UtilMath.GetLengthSQXZ( ref vLength );
        float fLengthSQ;
        // 0.7 squared is 0.49; it shrinks to each hit's distance, so the loop ends with the
        // closest blocking soldier.
        float fNearLengthSQ = fCheckLength * fCheckLength;
        Vector3 vNearTarget = GlobalParam.vZero;
        bool bIsNear        = false;
        for( int i = 0; i < CharaManager.GetSoldierNum(); i++ )
        {
            CharaSoldier cSoldier = CharaManager.GetSoldierChara( i );
            if( cSoldier == null || cSoldier == this ) { continue; }

            //湯船の兵士だけ行動見張る
            if( cSoldier.m_cAIAction.GetActionType() != EAIACTION_TYPE.eAPP_PLAYER ){ continue; }

            vLength = cSoldier.m_vPos - m_vPos;
            fLengthSQ = UtilMath.GetLengthSQXZ( ref vLength ); //１マス以内の湯船の兵士
            if( fLengthSQ < fNearLengthSQ )
            {
                vLength = m_cPlayerChara.m_vPos - cSoldier.m_vPos;
                if( UtilMath.GetLengthSQXZ( ref vLength ) < fLengthCheckSQ ) //湯船の兵士がプレイヤーの後ろにいたら
                {
                    fNearLengthSQ = fLengthSQ;
                    vNearTarget = cSoldier.m_vPos; //湯船の兵士の座標ゲット
                    bIsNear = true;
                }
            }
        }

        // 邪魔な湯船の兵士がいたら動く
        if( bIsNear )
        {
            vLength = vNearTarget - m_vPos;
            // 外積
            float fCross = (Vector3.Cross( vLength, m_vOldDir )).y >= 0 ? 1.0f : -1.0f;
            // The sign of the cross product's Y decides whether the last move direction is rotated
            // +45 or -45 degrees about Y, depending on which side of it the blocking soldier lies.
            Vector3 vInvVec = Quaternion.Euler( 0.0f, 45.0f * fCross, 0.0f ) * m_vOldDir;
            Vector3 vTargetPos = vPos + vInvVec;

            if( cMap.CheckWalkAble( vTargetPos ) ) //歩行可能
            {
                vTargetPos.y = 0.0f;
                // Only when the rotated target is walkable does the soldier return to its pre-move
                // position and take the rotated step instead; otherwise the base move stands.
                SetPos( ref vPos );
                AddPos( ref vInvVec );
            }
        }
    }

    //-----------------------------------------
    // 兵士が攻撃する対象をリストに登録
    //-----------------------------------------
    protected override void RefreshAttackTargetList()
    {
        // Rebuilt from scratch on each call: live enemies first, then strong points.
        m_listAttackTarget.Clear();

        for( int i = 0; i < CharaManager.GetEnemyNum(); i++ )
        {
            CharaEnemy cEnemy = CharaManager.GetEnemyChara( i );
            if( cEnemy.IsDead() ) { continue; }
            m_listAttackTarget.Add( new CharaEnemyTarget( cEnemy.GetGameObject(), cEnemy ) );
        }

        // オブジェクト（強屈強敵と風呂釜）
        if( ObjectManager.s_cInstance != null )
        {
            ObjectStrongPoint[] cDatas = ObjectManager.s_cInstance.GetStrongPoint();
            // Starts at index 2, so the first two strong points are never added; only entries of
            // strength 3 or 1 are added, with no character attached.
            for( int i = 2; i < cDatas.Length; i++ )
            {
                if( cDatas[i].m_nStrength == 3 ||
                    cDatas[i].m_nStrength == 1)
                {
                    m_listAttackTarget.Add( new CharaEnemyTarget( cDatas[i].gameObject, null ) );
                }
            }
        }
    }

    //---------------------------------------
    // 一番近い対象リストを取得
    //---------------------------------------
    protected override CharaEnemyTarget GetNearestTarget( ENEMYTARGET_TYPE eType )
    {
        // 基地、ガレキ、ハウスならオブジェクトを優先へ
        if( eType == ENEMYTARGET_TYPE.eENEMYBASE || eType == ENEMYTARGET_TYPE.eRUBBLE ||
            eType == ENEMYTARGET_TYPE.eENEMYHOUSE || eType == ENEMYTARGET_TYPE.eENEMYBASE_RUBBLE  )
        {
            // These target types use the base search; every other type looks only at live enemy
            // characters.
            return base.GetNearestTarget( eType );
        }

        // エネミーキャラから探索
        CharaEnemy cNearChara = null;
        // Holds the squared XZ distance of the best match so far, which picks the same nearest
        // enemy as true distance would; on a tie the earlier enemy stays.
        float fLength   = float.MaxValue;   // 最大値
        float fLengthSQ;
        Vector3 vLength;                    // 距離
        for ( int i = 0; i < CharaManager.GetEnemyNum(); i++ )
        {
            CharaEnemy cEnemy = CharaManager.GetEnemyChara( i );
            if ( cEnemy.IsDead() ) { continue; }

            vLength = cEnemy.m_vPos - m_vPos;
            fLengthSQ = UtilMath.GetLengthSQXZ( ref vLength );
            if ( fLengthSQ < fLength )
            {
                cNearChara = cEnemy;
                fLength = fLengthSQ;
            }
        }

        // エネミーキャラが見つかった場合
        if ( cNearChara != null )
        {
            return new CharaEnemyTarget( cNearChara.GetGameObject(), cNearChara );
        }

        return null;
    }

    //------------------------------------
    // エントリー演出の処理を行う
    //------------------------------------
    private bool UpdateEntryScene()
    {
        // エントリー演出
        if( GetAction() == CharaActionID.m_nACT_ENTRY )
        {
            // The animation keeps advancing during the descent even though base.Update is skipped.
            UpdateAction();

            m_fEntrySceneTime += GlobalParam.s_DeltaTime;
            // Drops 5 units per second, about 0.083 per frame at 1/60 s per frame, while spinning
            // 100 degrees per second.
            Vector3 vAdd = new Vector3( 0.0f, -GlobalParam.s_DeltaTime * 5.0f, 0.0f );
            AddPos( ref vAdd );

            // Play回転
            m_cGameObject.transform.rotation = Quaternion.Euler( 0.0f, m_fEntrySceneTime * 100, 0.0f );

            // 埋める
            if( m_vPos.y < 2.0f )
            {
                // Once below 2.0 the soldier is snapped to a height of 0.2, the timer is cleared
                // and the action stopped; returning false lets base.Update run in the same frame.
                m_fEntrySceneTime = 0.0f;
                ActionStop( true );
                m_vPos.y = 0.2f;
                return false;
            }
            
            return true;
        }
        
        return false;
    }
}
