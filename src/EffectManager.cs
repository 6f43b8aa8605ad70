/*
 * Keeps a fixed pool of at most 320 pre-created particle objects, split into one contiguous block
 * of slots per enabled effect ID from a text database, and plays an effect by taking the next slot
 * of its block in turn. Start loads the effect and offset databases and sizes the per-ID tables;
 * StartAction must run next to build the pool, and EndAction clears the slot bookkeeping and
 * disables every ID. Play calls place a slot at a Transform, or at an offset from one, rescale it
 * if needed and restart its particles. Effects flagged for tracing are registered so Update moves
 * them with their target until their particles stop. Static Easy wrappers reach the single
 * instance held in s_cInstance, and s_bEffectDraw and the pause flag gate playback and tracking.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager
{
    // エフェクト最大数
    public const int EFFECT_MAX = 320;

    // ロスト位置
    static Vector3 s_vLostPos = new Vector3( 0.0f, 50.0f, 0.0f );

    // エフェクトの一覧
    GameObject m_cEffectSet;

    // 再生情報
    EffectPlayData[] m_asPlay;

    // 演出パラメータ
    EffectData[] m_asFixParam;

    // DB
    EffectDB m_cEffectDB = new EffectDB();

    // Offset DB
    EffectOffsetDB m_cEffectOffsetDB = new EffectOffsetDB();

    // 演出オブジェ情報
    bool[] m_abGameObjectActive = new bool[EFFECT_MAX];
    /// <summary>
    /// Parallel slot-indexed arrays: a slot number from an ID's range reaches that copy's
    /// GameObject, its ParticleSystem, its optional scale info and its trace record at the same
    /// index. m_abGameObjectActive caches the active state so SetActiveEffect calls SetActive only
    /// on a change.
    /// </summary>
    GameObject[] m_asGameObject = new GameObject[EFFECT_MAX];
    ParticleSystem[] m_acParticle = new ParticleSystem[EFFECT_MAX];
    EffectScaleInfo[] m_acScaleInfo = new EffectScaleInfo[EFFECT_MAX];
    /// <summary>
    /// Per-slot follow data: target Transform, owning character and optional offset; m_bEnable
    /// tells UpdateTrace whether to move the slot.
    /// </summary>
    EffectTrace[]				m_asTraceData			= new EffectTrace[EFFECT_MAX];
    /// <summary>
    /// Count of slots filled by the last StartAction; EndAction sets it back to 0.
    /// </summary>
    int m_nEffectObjectNum;

    // 再生中の演出インデックスリスト（Traceする演出のみ登録）
    List<int>					m_asTracePlayID			= new List<int>(EFFECT_MAX);
    /// <summary>
    /// m_asTracePlayID lists the slots that UpdateTrace moves each frame; m_asDeletePlayID is a
    /// scratch list that UpdateTrace clears and refills every call, so no new list is allocated per
    /// frame.
    /// </summary>
    List<int>					m_asDeletePlayID		= new List<int>(EFFECT_MAX);

    // エフェクト演出スタート用に一時的に生成するオブジェクト
    GameObject m_cTempObject;
    /// <summary>
    /// The Vector3 overload of EasyPlayEffect moves m_cTempObject and plays at its Transform; while
    /// m_bTempObject is true AddTraceList registers nothing, so such an effect is not left
    /// following the shared object that the next such call moves.
    /// </summary>
    bool m_bTempObject;

    // ポーズ
    bool m_bPauseFlag;

    /// <summary>
    /// Set by Start; most Easy wrappers return a default when it is null, but EasyAllRegistEffect
    /// and SetAllDraw use it without that check, so they need Start to have run.
    /// </summary>
    public static EffectManager s_cInstance = null;

    // エフェクト描画フラグ
    public static bool s_bEffectDraw = true;

    //----------------------------------------
    /// <summary>
    /// 初期化
    /// </summary>
    //----------------------------------------
    public void Start()
    {
        s_cInstance = this;
        // Start always resets drawing to on, which undoes any earlier SetDrawFlag(false).
        s_bEffectDraw = true;

        m_cTempObject = null;
        m_bTempObject = false;

        m_bPauseFlag = false;

        // LoadDB must come before Setup, because Setup sizes m_asPlay and m_asFixParam from the
        // largest ID in the loaded effect records.
        LoadDB();

        Setup();
    }

    //----------------------------------------
    /// <summary>
    /// 更新
    /// </summary>
    //----------------------------------------
    public void Update ()
    {
        // While paused, Update returns before both the trace update and EffectUtil.Update, so
        // followed effects stay where they were until OnResume.
        if (m_bPauseFlag)
        {
            return;
        }

        // 追加データの更新
        //--------------------------------
        UpdateTrace();

        // 削除Eff一括更新
        //--------------------------------
        EffectUtil.Update();
	}

    //----------------------------------------
    /// <summary>
    /// バトルスタート
    /// </summary>
    //----------------------------------------
    public void StartAction()
    {
        // エフェクト演出用のオブジェクト
        m_cTempObject = new GameObject();
        // Made fresh on each StartAction; the Vector3 overload of EasyPlayEffect positions this
        // object, so it must exist before that overload is called.
        m_cTempObject.name = "EffectTemp";
        m_bTempObject = false;

        // エフェクト鑑賞時はポーズしない
        m_bPauseFlag = false;

        // With drawing off, StartAction returns before the pool is built: no parent, no slots and
        // no enable checks, and PlayEffect also returns 0 while the flag stays off.
        if ( !s_bEffectDraw ) //イベント表示時にReal画面が映るのを防ぐ
        {
            return;
        }

        // 画質依存チェック
        if (!GameParam.GetOptionQualityHigh())
        {
            // Low quality clears m_bEnable for IDs whose option flag is 1, so they get no slots;
            // high quality sets it for IDs whose always flag is 1. The low-quality branch does not
            // enable always-flag IDs, so under it only IDs already enabled, for example by
            // EasyRegisterEffect, get slots.
            CheckEffectOptionOff();
        }
        else
        {
            CheckEffectAlwaysFlag();
        }

        // 演出のオブジェの親になる
        GameObject cGameObject = new GameObject();
        cGameObject.name = "Effect";
        // Kept so SetAllDraw can move every pooled copy at once.
        m_cEffectSet = cGameObject;

        // リソースを作成

        EffectData cData = null;
        GameObject cEffectObject = null;
        ParticleSystem cParticle = null;

        // i is one slot counter shared by all IDs, so each enabled ID takes the next contiguous
        // block: if ID A has max 3 and ID B has max 2 and both are enabled in that order, A gets
        // slots 0 to 2 and B gets slots 3 to 4.
        int i = 0;
        
        for (int num = m_cEffectDB.m_cEffect.data.Count, j = 0; j < num; ++j)
        {
            cData = m_cEffectDB.m_cEffect.data[j];
            if ( cData == null )
            {
                continue;
            }

            // The ID indexes m_asPlay directly; Setup sized that array to the largest DB ID plus
            // one, so every DB ID fits.
            int nID = cData.ID;

            // 機能の有効無効チェック
            if(!m_asPlay[nID].m_bEnable)
            {
                // Disabled IDs get no slots and keep whatever range m_asPlay already holds.
                continue;
            }

            EffectID.EEFECT_ID eEffectID = (EffectID.EEFECT_ID)nID;

            // Example: with i at 5 and max 3, the range is start 5, end 7, and the first play uses
            // slot 5.
            m_asPlay[nID].m_nStartID = i;
            m_asPlay[nID].m_nPlayID = i;
            m_asPlay[nID].m_nEndID = i + cData.max - 1;
            // A nonzero trace flag makes every play of this ID register its slot with AddTraceList
            // so it follows its Transform.
            m_asPlay[nID].m_bTrace = (cData.GetTraceFlag() == 0 ? false : true);

            GameObject cLoadObject = LoadResource(eEffectID);
            if ( cLoadObject != null)
            {
                for (int k = 0; k < cData.max; ++k)
                {
                    // Once 320 slots exist no more copies are made and i stops advancing, but the
                    // loop keeps running to the end of this ID's count.
                    if(i >= EFFECT_MAX)
                    {
                        continue;
                    }

                    // Each copy starts at the parking point with identity rotation, out of view
                    // until a play moves it.
                    cEffectObject = (GameObject)UnityEngine.Object.Instantiate(cLoadObject, s_vLostPos, GlobalParam.qIdentity);
                    cParticle = cEffectObject.GetComponent<ParticleSystem>();
                    // A copy without a ParticleSystem on its root is still stored in the slot,
                    // with a null particle entry, not parented, and left active.
                    if (cParticle != null)
                    {
                        // Clear empties any particles already present, so a pooled copy starts
                        // with none.
                        cParticle.Clear();
                        cEffectObject.transform.parent = cGameObject.transform;

                        // エフェクトサイズ補正
                        if ( cData.GetScaleFlag() != 0 )
                        {
                            // Records renderer base positions so SetScale can resize this slot;
                            // slots of IDs without the scale flag keep a null scale entry, and
                            // SetScale then does nothing for them.
                            InitScaleInfo( i, cEffectObject );
                        }

                        cEffectObject.SetActive(false);
                        // Keeps the active-state cache in step with the object just deactivated,
                        // so the first SetActiveEffect(true) is not skipped.
                        m_abGameObjectActive[i] = false;
                    }

                    m_asGameObject[i] = cEffectObject;
                    m_acParticle[i] = cParticle;
                    // Clears any trace state left in this slot from an earlier session, so
                    // UpdateTrace does not move the new copy.
                    m_asTraceData[i].m_bEnable = false;

                    ++i;
                }
            }
            else
            {
                // Program Error
                DBGScrLog.DrawError("No Resource Data ... " + "[EFFCT] " + eEffectID.ToString());
            }
        }

        // Number of slots actually created, at most 320.
        m_nEffectObjectNum = i;
    }

    //----------------------------------------
    /// <summary>
    /// バトルエンド
    /// </summary>
    //----------------------------------------
    public void EndAction()
    {
        EffectData cData = null;
        for (int num = m_cEffectDB.m_cEffect.data.Count, i = 0; i < num; ++i)
        {
            cData = m_cEffectDB.m_cEffect.data[i];
            if ( cData != null )
            {
                m_asPlay[cData.ID].m_nStartID = 0;
                m_asPlay[cData.ID].m_nPlayID = 0;
                m_asPlay[cData.ID].m_nEndID = 0;
                // Every ID in the DB ends up disabled, so nothing plays after EndAction until IDs
                // are enabled again through EasyRegisterEffect, EasyAllRegistEffect or the always
                // flag in the next StartAction.
                m_asPlay[cData.ID].m_bEnable = false;   // EndActionのタイミング変更への対応
                m_asPlay[cData.ID].m_bTrace = false;
            }
        }
        
        // Drops every slot reference, trace state and scale entry, so a slot index kept from the
        // finished session no longer reaches its old object.
        for (int i = 0; i < EFFECT_MAX; ++i)
        {
            m_asGameObject[i] = null;
            m_acParticle[i] = null;
            m_asTraceData[i].m_bEnable = false;
            // ResetScaleInfo takes the entry by ref and sets the array element itself to null.
            ResetScaleInfo(ref m_acScaleInfo[i]);
        }

        m_nEffectObjectNum = 0;
        // Empties the traced-slot list so UpdateTrace has nothing left to move.
        m_asTracePlayID.Clear();
    }

    //----------------------------------------
    /// <summary>
    /// パーティクル演出スタート（直接場所指定用）
    /// </summary>
    /// <param name="eEffectID">演出ID</param>
    /// <param name="cTrans">ワールド位置、行列</param>
    /// <param name="bForce">重複再生可能フラグ</param>
    /// <param name="fScale">サイズスケール</param>
    /// <param name="cChara">キャラ情報</param>
    //----------------------------------------
    public int PlayEffect(EffectID.EEFECT_ID eEffectID, Transform cTrans, bool bForce = true, float fScale = 1.0f, CharaBase cChara = null)
    {
        // Returns 0 for every refusal, but 0 is also a real slot index, so a return of 0 alone
        // does not show that nothing played.
        if( !s_bEffectDraw ) //イベント表示時にReal画面が映るのを防ぐ
        {
            return 0;
        }

        int nEffectId = (int)eEffectID;
        // Only the upper bound is checked; the ID comes from the enum cast.
        if (nEffectId >= m_asPlay.Length)
        {
            DBGLog.Print("PlayEffect (NoData)" + nEffectId.ToString());
            return 0;
        }

        if(!m_asPlay[nEffectId].m_bEnable) // 再生禁止中
        {
            return 0;
        }

        // The slot this play will use, taken from the ring pointer of this ID.
        int nPlayID = m_asPlay[nEffectId].m_nPlayID;

        int nTraceID = 0;

        // With bForce false and the slot still playing, the call returns without advancing the
        // ring pointer, so a repeat call checks the same slot again.
        if (!bForce && m_acParticle[nPlayID].isPlaying)
        {
            return 0;
        }

        // A null slot, as after EndAction, is not placed or played, yet the ring pointer still
        // advances below and the method returns 0.
        if (m_asGameObject[nPlayID] != null)
        {
            // 再生オブジェクトをONにする
            SetActiveEffect(nPlayID, true);

            // 再生
            m_asGameObject[nPlayID].transform.position = cTrans.position;
            // Position and rotation are copied once; the effect keeps following cTrans only if the
            // ID's trace flag is set.
            m_asGameObject[nPlayID].transform.rotation = cTrans.rotation;

            // スケール
            SetScale(nPlayID, fScale);

            // パーティクル再生
            m_acParticle[nPlayID].Clear();
            // Clear before Play restarts a reused slot from empty, so particles from its previous
            // play vanish instead of mixing in.
            m_acParticle[nPlayID].Play();

            nTraceID = nPlayID;

            // 追加データ
            if ( m_asPlay[nEffectId].m_bTrace )
            {
                // Registers the slot so UpdateTrace moves it with cTrans each frame until its
                // particles stop.
                AddTraceList(nTraceID, cTrans, null, cChara);
            }
        }

        // 次に再生するIDを更新
        if ( m_asPlay[nEffectId].m_nStartID != m_asPlay[nEffectId].m_nEndID )
        {
            // Advances the ring: with range 5 to 7, plays use slots 5, 6, 7, then 5 again, so a
            // fourth overlapping play restarts the oldest copy; when start equals end the pointer
            // never moves.
            ++m_asPlay[nEffectId].m_nPlayID;
            if (m_asPlay[nEffectId].m_nPlayID > m_asPlay[nEffectId].m_nEndID)
            {
                m_asPlay[nEffectId].m_nPlayID = m_asPlay[nEffectId].m_nStartID;
            }
        }

        // The absolute slot index that was played; IsPlayEffect, HideEffect with an index and
        // EasyDeleteTrace all take this value.
        return nTraceID;
    }

    //----------------------------------------
    /// <summary>
    /// かんたんパーティクル演出スタート（直接場所指定用）
    /// </summary>
    /// <param name="eEffectID">演出ID</param>
    /// <param name="cTrans">ワールド位置、行列</param>
    /// <param name="fScale">サイズスケール</param>
    //----------------------------------------
    public static int EasyPlayEffect(EffectID.EEFECT_ID eEffectID, Transform cTrans, bool bForce = true, float fScale = 1.0f, CharaBase cChara = null)
    {
        if (s_cInstance != null)
        {
            // Clears the temp flag that a previous Vector3 call may have left set, so trace
            // registration works for this Transform.
            s_cInstance.m_bTempObject = false;
            return s_cInstance.PlayEffect(eEffectID, cTrans, bForce, fScale, cChara);
        }
        return 0;
    }

    //----------------------------------------
    /// <summary>
    /// かんたんパーティクル演出スタート（直接場所指定用）
    /// </summary>
    /// <param name="eEffectID">演出ID</param>
    /// <param name="rvPos">ワールド位置</param>
    /// <param name="fScale">サイズスケール</param>
    //----------------------------------------
    public static int EasyPlayEffect(EffectID.EEFECT_ID eEffectID, ref Vector3 rvPos, bool bForce = true, float fScale = 1.0f, CharaBase cChara = null)
    {
        if (s_cInstance != null)
        {
            // Moves the shared temp object to rvPos; the flag set next keeps AddTraceList from
            // tracing it.
            s_cInstance.m_cTempObject.transform.position = rvPos;
            s_cInstance.m_bTempObject = true;
            return s_cInstance.PlayEffect(eEffectID, s_cInstance.m_cTempObject.transform, bForce, fScale, cChara);
        }
        return 0;
    }

    //----------------------------------------
    /// <summary>
    /// かんたんパーティクル演出スタート（Offset指定用）
    /// </summary>
    /// <param name="eEffOffID">Offset演出ID</param>
    /// <param name="cCharaBase">キャラクタ情報</param>
    /// <param name="fScale">サイズスケール</param>
    //----------------------------------------
    public static int EasyPlayEffectOffset(EffectOffsetID.EEFECT_OFFSET_ID eEffOffID, CharaBase cCharaBase, bool bForce = true, float fScale = 1.0f)
    {
        if (s_cInstance != null)
        {
            // Clears the temp flag so this offset play can be traced.
            s_cInstance.m_bTempObject = false;
            return s_cInstance.PlayEffectOffset(eEffOffID, cCharaBase, bForce, fScale);
        }
        return 0;
    }

    //----------------------------------------
    /// <summary>
    /// パーティクル演出スタート（Offset指定用）
    /// </summary>
    /// <param name="eEffOffID">Offset演出ID</param>
    /// <param name="cCharaBase">キャラクタ情報</param>
    /// <param name="fScale">サイズスケール</param>
    //----------------------------------------
    public int PlayEffectOffset(EffectOffsetID.EEFECT_OFFSET_ID eEffOffID, CharaBase cCharaBase, bool bForce = true, float fScale = 1.0f)
    {
        // Looks up the offset record by ID; with no record the call returns 0 and nothing plays.
        EffectOffset cOffset = m_cEffectOffsetDB.GetEffectOffsetData((int)eEffOffID);
        if (cOffset != null)
        {
            // A new offset data object is filled by SetupOffset from the character; the play below
            // reads the effect ID, attach Transform, offset rotation and offset position from it.
            EffectOffsetData cOffsetData = new EffectOffsetData();
            cOffset.SetupOffset(cOffsetData, cCharaBase);

            m_bTempObject = false;
            return PlayEffectOffset(cOffsetData, bForce, fScale, cCharaBase);
        }
        return 0;
    }

    //----------------------------------------
    /// <summary>
    /// パーティクル演出スタート（Offset指定用）
    /// </summary>
    /// <param name="cOffsetData">Offsetデータ</param>
    /// <param name="bForce">重複再生可能フラグ</param>
    /// <param name="fScale">サイズスケール</param>
    /// <param name="cChara">キャラ情報</param>
    //----------------------------------------
    protected int PlayEffectOffset(EffectOffsetData cOffsetData, bool bForce = true, float fScale = 1.0f, CharaBase cChara = null)
    {
        // Same draw gate as PlayEffect, with the same meaning of a 0 return.
        if (!s_bEffectDraw)
        {
            return 0;
        }

        // The effect ID comes from the offset data filled by SetupOffset.
        int nEffectID = (int)cOffsetData.m_eEffectID;
        if (!m_asPlay[nEffectID].m_bEnable) // 再生禁止中
        {
            return 0;
        }

        int nPlayID = m_asPlay[nEffectID].m_nPlayID;
        int nTraceID = 0;

        // As in PlayEffect, a busy slot with bForce false returns 0 without moving the ring
        // pointer.
        if (!bForce && m_acParticle[nPlayID].isPlaying)
        {
            return 0;
        }

        if (m_asGameObject[nPlayID] != null)
        {
            // 再生オブジェクトをONにする
            SetActiveEffect(nPlayID, true);

            // 再生
            Quaternion qRot = cOffsetData.m_cAttachTrans.rotation * cOffsetData.m_qOffset;
            // The offset rotation is applied in the attach Transform's frame, and the offset
            // position is rotated by that combined rotation.
            m_asGameObject[nPlayID].transform.rotation = qRot;
            // Example: with offset (0,0,1) and a combined rotation of 90 degrees about Y, the
            // effect sits 1 unit along world +X from the attach point.
            m_asGameObject[nPlayID].transform.position = cOffsetData.m_cAttachTrans.position + qRot * cOffsetData.m_vOffset;

            // スケール
            SetScale(nPlayID, fScale);

            // パーティクル再生
            m_acParticle[nPlayID].Clear();
            m_acParticle[nPlayID].Play();

            nTraceID = nPlayID;

            // 追加データ
            if ( m_asPlay[nEffectID].m_bTrace )
            {
                // Passing the offset data lets UpdateTrace reapply the same offset every frame
                // instead of copying the raw pose.
                AddTraceList(nTraceID, cOffsetData.m_cAttachTrans, cOffsetData, cChara);
            }
        }

        // 次に再生するIDを更新
        if (m_asPlay[nEffectID].m_nStartID != m_asPlay[nEffectID].m_nEndID)
        {
            // Same ring advance as PlayEffect, so offset plays and direct plays of one ID share
            // the pointer.
            ++m_asPlay[nEffectID].m_nPlayID;
            if (m_asPlay[nEffectID].m_nPlayID > m_asPlay[nEffectID].m_nEndID)
            {
                m_asPlay[nEffectID].m_nPlayID = m_asPlay[nEffectID].m_nStartID;
            }
        }

        return nTraceID;
    }

    //----------------------------------------
    /// <summary>
    /// かんたんオフセットIDから演出IDを取得
    /// </summary>
    /// <param name="eEffOffID">オフセットID</param>
    //----------------------------------------
    public static int EasyChangeEffectID( EffectOffsetID.EEFECT_OFFSET_ID eEffOffID )
    {
        // Returns 0 both before Start and when no offset record exists, which cannot be told apart
        // from an effect ID of 0.
        if (s_cInstance == null)
        {
            return 0;
        }

        if ( s_cInstance.m_cEffectOffsetDB != null )
        {
            EffectOffset cOffset = s_cInstance.m_cEffectOffsetDB.GetEffectOffsetData((int)eEffOffID);
            if (cOffset != null)
            {
                // Maps an offset ID to the effect ID recorded in its offset data.
                return cOffset.GetEffectID();
            }
        }

        return 0;
    }

    //----------------------------------------
    /// <summary>
    /// かんたんパーティクルの機能解放
    /// </summary>
    //----------------------------------------
    public static void EasyAllRegistEffect()
    {
        EffectData cData = null;
        // Enables every ID in the DB; since StartAction gives slots only to IDs enabled at that
        // point, this call matters for the pool only when made before StartAction.
        for (int num = s_cInstance.m_cEffectDB.m_cEffect.data.Count, i = 0; i < num; ++i)
        {
            cData = s_cInstance.m_cEffectDB.m_cEffect.data[i];
            EasyRegisterEffect((EffectID.EEFECT_ID)cData.ID);
        }
    }

    //----------------------------------------
    /// <summary>
    /// パーティクル演出の非表示
    /// </summary>
    /// <param name="eEffectID">演出ID</param>
    //----------------------------------------
    public void HideEffect(EffectID.EEFECT_ID eEffectID, int nArrayID = -1)
    {
        int nEffectID = (int)eEffectID;
        // IDs beyond the table are logged and ignored.
        if (nEffectID >= m_asPlay.Length)
        {
            DBGLog.Print("HideEffect (NoData)" + nEffectID.ToString());
            return;
        }

        // A disabled ID is left as it is, even if its slots are playing.
        if (!m_asPlay[nEffectID].m_bEnable) // 再生禁止中
        {
            return;
        }

        // 配列インデックス -1 の時は、該当するIDを全て移動
        // 配列インデックス指定時は、該当IDの指定番目を移動
        if (nArrayID < 0)
        {
            // すべて
            int nStart = m_asPlay[nEffectID].m_nStartID;
            // Adding one turns the inclusive end into an exclusive loop bound: range 5 to 7 visits
            // 5, 6 and 7.
            int nEnd = m_asPlay[nEffectID].m_nEndID + 1;
            for (int i = nStart; i < nEnd; ++i)
            {
                if (m_asGameObject[i] != null)
                {
                    // Hiding parks, clears and deactivates the slot; its trace record is not
                    // touched here.
                    m_asGameObject[i].transform.position = s_vLostPos;
                    m_acParticle[i].Clear();
                    SetActiveEffect(i, false);
                }
            }
        }
        else
        {
            // 指定インデックスのみ
            if (nArrayID >= m_asPlay[nEffectID].m_nStartID && nArrayID <= m_asPlay[nEffectID].m_nEndID)
            {
                // nArrayID is an absolute slot as returned by a play call, accepted only if it
                // lies inside this ID's range; any other value is ignored.
                if (m_asGameObject[nArrayID] != null)
                {
                    m_asGameObject[nArrayID].transform.position = s_vLostPos;
                    m_acParticle[nArrayID].Clear();
                    SetActiveEffect(nArrayID, false);
                }
            }
        }
    }
    //----------------------------------------
    /// <summary>
    /// かんたんパーティクル演出の非表示
    /// </summary>
    /// <param name="eEffectID">演出ID</param>
    //----------------------------------------
    public static void EasyHideEffect(EffectID.EEFECT_ID eEffectID, int nArrayID = -1)
    {
        if (s_cInstance != null)
        {
            s_cInstance.HideEffect(eEffectID, nArrayID);
        }
    }

    //----------------------------------------
    /// <summary>
    /// 配列インデックスの再生状態チェック
    /// </summary>
    /// <param name="nArrayID">配列インデックス</param>
    //----------------------------------------
    public bool IsPlayEffect(int nArrayID)
    {
        // Takes the absolute slot index a play call returned; no range or null check is made.
        return m_acParticle[nArrayID].isPlaying;
    }
    //----------------------------------------
    /// <summary>
    /// かんたん：配列インデックスの再生状態チェック
    /// </summary>
    /// <param name="nArrayID">配列インデックス</param>
    //----------------------------------------
    public static bool EasyIsPlayEffect(int nArrayID)
    {
        if (s_cInstance != null)
        {
            return s_cInstance.IsPlayEffect(nArrayID);
        }
        return false;
    }

    //----------------------------------------
    /// <summary>
    /// かんたんパーティクル演出再生フラグ
    /// </summary>
    //----------------------------------------
    public static void EasyRegisterEffect(EffectID.EEFECT_ID eEffectID)
    {
        if (s_cInstance != null)
        {
            int nEffectID = (int)eEffectID;
            // Only sets the enable flag; no range check is made, and slots exist for the ID only
            // if this runs before StartAction.
            s_cInstance.m_asPlay[nEffectID].m_bEnable = true;
        }
    }

    //----------------------------------------
    /// <summary>
    /// DBの読み込み
    /// </summary>
    //----------------------------------------
    void LoadDB()
    {
        bool bResult = false;
        // Each database loads on its own: a missing asset is skipped silently, and a parse failure
        // is only logged, so the other database still loads.
        TextAsset text = (TextAsset)Resources.Load("Effect/Data/effect_db", typeof(TextAsset));
        if (text)
        {
            bResult = m_cEffectDB.LoadData(text.text);
            if (!bResult)
            {
                Debug.Log("EffectManager.LoadDB() : " + "[ERROR] Database Output Error... [FILE] Effect/Data/effect_db");
            }
        }

        // オフセット演出読み込み
        text = (TextAsset)Resources.Load("Effect/Data/effectoffset_db", typeof(TextAsset));
        if (text)
        {
            bResult = m_cEffectOffsetDB.LoadData( text.text );
            if (!bResult)
            {
                Debug.Log("EffectManager.LoadDB() : " + "[ERROR] Database Output Error... [FILE] Effect/Data/effectoffset_db");
            }
        }
    }

    //----------------------------------------
    /// <summary>
    /// セットアップ
    /// </summary>
    //----------------------------------------
    void Setup()
    {
        // Runs only while m_asPlay is null, so tables and enable flags survive later Start calls
        // on the same instance.
        if (m_asPlay == null)
        {
            // 演出IDはDBで連番を保障しているので、最大IDで確保
            EffectData cData = null;
            int num = m_cEffectDB.m_cEffect.data.Count;

            // 検索
            int nMaxID = 0;
            for (int i = 0; i < num; ++i)
            {
                cData = m_cEffectDB.m_cEffect.data[i];
                // Finds the largest ID: with DB IDs 0 to 41 both tables get length 42, and IDs
                // with no record leave a null in m_asFixParam.
                if (nMaxID < cData.ID)
                {
                    nMaxID = cData.ID;
                }
            }

            m_asPlay = new EffectPlayData[nMaxID + 1];
            m_asFixParam = new EffectData[nMaxID + 1];

            for (int i = 0; i < num; ++i)
            {
                cData = m_cEffectDB.m_cEffect.data[i];
                m_asFixParam[cData.ID] = cData;
            }
        }
    }

    //----------------------------------------
    /// <summary>
    /// エフェクト機能の常時登録フラグチェック
    /// </summary>
    //----------------------------------------
    void CheckEffectAlwaysFlag()
    {
        EffectData cData = null;
        for (int num = m_cEffectDB.m_cEffect.data.Count, i = 0; i < num; ++i)
        {
            cData = m_cEffectDB.m_cEffect.data[i];
            // Only enables; an ID already enabled by other calls stays enabled even if its always
            // flag is not 1.
            if (cData.GetAlwaysFlag() == 1)
            {
                m_asPlay[cData.ID].m_bEnable = true;
            }
        }
    }
    //----------------------------------------
    /// <summary>
    /// エフェクト機能の画質依存チェック
    /// </summary>
    //----------------------------------------
    void CheckEffectOptionOff()
    {
        EffectData cData = null;
        for (int num = m_cEffectDB.m_cEffect.data.Count, i = 0; i < num; ++i)
        {
            cData = m_cEffectDB.m_cEffect.data[i];
            if (cData.GetOptionFlag() == 1)
            {
                // Only disables IDs with option flag 1; it never enables any.
                m_asPlay[cData.ID].m_bEnable = false;
            }
        }
    }

    //----------------------------------------
    /// <summary>
    /// かんたんエフェクトのゲームオブジェクト取得
    /// </summary>
    //----------------------------------------
    public static GameObject EasyGetEffectGameObj(EffectID.EEFECT_ID eEffectID, int nIndex = 0)
    {
        if (s_cInstance != null)
        {
            return s_cInstance.GetEffectGameObj(eEffectID, nIndex);
        }
        return null;
    }
    //----------------------------------------
    /// <summary>
    /// エフェクトのゲームオブジェクト取得
    /// </summary>
    //----------------------------------------
    public GameObject GetEffectGameObj(EffectID.EEFECT_ID eEffectID, int nIndex = 0)
    {
        int nEffID = (int)eEffectID;
        // nIndex counts from the ID's start slot and is not checked against the end: start 5 and
        // index 2 give slot 7.
        int nID = m_asPlay[nEffID].m_nStartID + nIndex;
        return m_asGameObject[nID];
    }


    //----------------------------------------
    /// <summary>
    /// リソースの読み込み
    /// </summary>
    //----------------------------------------
    public GameObject LoadResource( EffectID.EEFECT_ID eID )
    {
        int nID = (int)eID;
        EffectData cData = m_asFixParam[nID];
        if (cData != null)
        {
            // Loads the prefab from Resources under Effect/ plus the DB name; returns null when
            // the ID has no DB record or the asset is missing.
            string strFilePath = "Effect/" + cData.GetName();
            return (GameObject)Resources.Load(strFilePath, typeof(GameObject));
        }
        return null;
    }


    //----------------------------------------
    /// <summary>
    /// キャラ一時停止処理
    /// </summary>
    //----------------------------------------
    public static void OnPause()
    {
        if (s_cInstance != null)
        {
            // Setting the flag stops trace updates in Update; only systems playing right now are
            // paused.
            s_cInstance.m_bPauseFlag = true;

             // エフェクト一時停止
            for (int i = 0; i < EFFECT_MAX; ++i)
            {
                if (s_cInstance.m_acParticle[i] != null && s_cInstance.m_acParticle[i].isPlaying)
                {
                    s_cInstance.m_acParticle[i].Pause();
                }
            }
        }
    }

    //----------------------------------------
    /// <summary>
    /// キャラ一時停止解除
    /// </summary>
    //----------------------------------------
    public static void OnResume()
    {
        if (s_cInstance != null)
        {
            s_cInstance.m_bPauseFlag = false;

            // エフェクト解除
            for (int i = 0; i < EFFECT_MAX; ++i)
            {
                // Resumes every paused system, including any paused by OnPauseCutin, and lets
                // Update trace again.
                if (s_cInstance.m_acParticle[i] != null && s_cInstance.m_acParticle[i].isPaused)
                {
                    s_cInstance.m_acParticle[i].Play();
                }
            }
        }
    }
     //----------------------------------------
    /// <summary>
    /// キャラ一時停止処理
    /// </summary>
   /// <param name="cChara">ポーズ対象キャラ</param>
    //----------------------------------------
    public static void OnPauseCutin(CharaBase cChara)
    {
        if (s_cInstance != null)
        {
            s_cInstance.m_bPauseFlag = true;

             // エフェクト一時停止
            for (int i = 0; i < EFFECT_MAX; ++i)
            {
                // Pauses playing effects owned by a character other than cChara; cChara's own
                // effects and ones with no character keep playing, though the pause flag still
                // stops trace movement for all of them.
                if (s_cInstance.m_acParticle[i] != null && s_cInstance.m_acParticle[i].isPlaying && 
                s_cInstance.m_asTraceData[i].m_cChara != cChara && null != s_cInstance.m_asTraceData[i].m_cChara)
                {
                    s_cInstance.m_acParticle[i].Pause();
                }
            }
        }
    }


    //----------------------------------------
    /// <summary>
    /// Transform追従演出の追加
    /// </summary>
    /// <param name="nPlayID">再生ID</param>
    /// <param name="cTrans">追従Transform</param>
    /// <param name="cOffset">Offsetデータ</param>
    /// <param name="cChara">キャラ情報</param>
    //----------------------------------------
    void AddTraceList(int nPlayID, Transform cTrans, EffectOffsetData cOffset = null, CharaBase cChara = null)
    {
        // Slots at or beyond 320 and plays at the temp object are not traced.
        if (nPlayID < EFFECT_MAX && !m_bTempObject)
        {
            // オフセット無しの追従は高速化モード、オフセットありは補正モード
            if (null == cOffset)
            {
                // Without an offset UpdateTrace copies the target pose directly; with one it
                // recomputes the offset pose each frame.
                m_asTraceData[nPlayID].m_bOffset = false;
            }
            else
            {
                m_asTraceData[nPlayID].m_bOffset = true;
                m_asTraceData[nPlayID].m_vOffsetPos = cOffset.m_vOffset;
                m_asTraceData[nPlayID].m_qOffsetRot = cOffset.m_qOffset;
            }

            m_asTraceData[nPlayID].m_bEnable = true;
            m_asTraceData[nPlayID].m_cChara = cChara;
            m_asTraceData[nPlayID].m_cTransform = cTrans;
            // The slot is appended without checking for an existing entry; DeleteTrace removes one
            // occurrence per call.
            m_asTracePlayID.Add(nPlayID);
        }
    }


    //----------------------------------------
    /// <summary>
    /// Transform追従演出の更新
    /// </summary>
    //----------------------------------------
	void UpdateTrace()
	{
		// 削除情報を作成
		int nTraceEffectNum = m_asTracePlayID.Count;
		// Nothing traced means nothing to update and no delete pass.
		if (nTraceEffectNum == 0)
		{
			return;
		}

		int					nArrayID;
		Quaternion			qRot = GlobalParam.qIdentity;
		Transform			cTrans;
		Transform			cEffectTrans;
		// Reuses the member list as scratch, so each call clears it first instead of allocating.
		List<int>			cDeletePlayIDList = m_asDeletePlayID;
		cDeletePlayIDList.Clear();
		for (int i = 0; i < nTraceEffectNum; ++i)
		{
			nArrayID = m_asTracePlayID[i];

			// Slots whose object or particle system is missing are skipped but stay in the list.
			if (m_acParticle[nArrayID] == null || m_asGameObject[nArrayID] == null)
			{
				continue;
			}

			// Disabled records are skipped and also stay in the list.
			if (!m_asTraceData[nArrayID].m_bEnable)
			{
				continue;
			}

			if (!m_acParticle[nArrayID].isPlaying)
			{
				// Finished slots are only collected here and deleted after the loop, because
				// DeleteTrace removes from m_asTracePlayID, which this loop is indexing.
				cDeletePlayIDList.Add(nArrayID);
			}
			else
			{
				cTrans = m_asTraceData[nArrayID].m_cTransform;
				cEffectTrans = m_asGameObject[nArrayID].transform;
				// A destroyed target or effect object ends tracing for that slot.
				if (cTrans == null || cEffectTrans == null)
				{
					Debug.LogError("m_asTraceList[ i ].m_cTransform == null");
					cDeletePlayIDList.Add(nArrayID);
					continue;
				}

				// オフセット補正の場合と通常追従の場合
				if (m_asTraceData[nArrayID].m_bOffset)
				{
					// Same formula as PlayEffectOffset, so the effect keeps its offset as the
					// target turns.
					qRot = cTrans.rotation * m_asTraceData[nArrayID].m_qOffsetRot;
					cEffectTrans.rotation = qRot;
					cEffectTrans.position = cTrans.position + qRot * m_asTraceData[nArrayID].m_vOffsetPos;
				}
				else
				{
					cEffectTrans.position = cTrans.position;
					cEffectTrans.rotation = cTrans.rotation;
				}
			}
		}

		// 削除リストから削除
		for (int i = 0, nNum = cDeletePlayIDList.Count; i < nNum; ++i)
		{
			// Deletes after the scan so the traced list is not shifted during it.
			DeleteTrace(cDeletePlayIDList[i]);
		}
	}


    //----------------------------------------
    /// <summary>
    /// PlayIDトレース対象演出の削除
    /// </summary>
    /// <param name="nPlayID">PlayID</param>
    //----------------------------------------
    void DeleteTrace(int nPlayID)
    {
        // Untracing clears the record, parks and clears the particles, and removes the slot from
        // the traced list; the object stays active. Remove on an absent slot does nothing.
        m_asTraceData[nPlayID].m_bEnable = false;
        m_asTraceData[nPlayID].m_cTransform = null;
        m_asTraceData[nPlayID].m_cChara = null;

        if (m_asGameObject[nPlayID] != null)
        {
            m_asGameObject[nPlayID].transform.position = s_vLostPos;
            m_acParticle[nPlayID].Clear();
        }

        m_asTracePlayID.Remove(nPlayID);
    }

    /// <summary>
    /// Takes an absolute slot index and untraces it the same way UpdateTrace does when an effect
    /// ends.
    /// </summary>
    public static void EasyDeleteTrace(int nIndex)
    {
        if (s_cInstance != null)
        {
            s_cInstance.DeleteTrace(nIndex);
        }
    }
    
    //----------------------------------------
    /// <summary>
    /// トレース対象演出のキャラクタ削除
    /// </summary>
    /// <param name="cChara">キャラクタ</param>
    //----------------------------------------
    public void DelCharaEffect(CharaBase cChara)
    {
        // Scans all 320 records; with a null cChara it also matches every record that has no
        // character, including slots that were never traced, and parks each of them.
        for (int i = 0; i < EFFECT_MAX; ++i)
        {
            if (m_asTraceData[i].m_cChara == cChara)
            {
                DeleteTrace(i);
            }
        }
    }

    /// <summary>
    /// Does nothing before Start.
    /// </summary>
    public static void EasyDelCharaEffect(CharaBase cChara)
    {
        if (s_cInstance != null)
        {
            s_cInstance.DelCharaEffect ( cChara );
        }
    }

    
    //----------------------------------------
    /// <summary>
    /// トレース対象演出のキャラクタ削除（除外指定）
    /// </summary>
    /// <param name="cChara">キャラクタ</param>
    //----------------------------------------
    public void DelCharaEffectExpt(CharaBase cChara, EffectID.EEFECT_ID eEffectID)
    {
        // Untraces the character's effects except those whose slot lies in the given ID's range.
        int nEffectID = (int)eEffectID;
        if (nEffectID >= m_asPlay.Length)
        {
            DBGLog.Print("EasyDelCharaEffectExpt (NoData)" + nEffectID.ToString());
            return;
        }

        // 除外指定インデックスのみ
        int nStart = m_asPlay[nEffectID].m_nStartID;
        int nEnd = m_asPlay[nEffectID].m_nEndID;

        for (int i = 0; i < EFFECT_MAX; ++i)
        {
            if (m_asTraceData[i].m_cChara == cChara)
            {
                // b is true for slots inside the kept ID's range, start to end inclusive.
                bool b = (i >= nStart && i <= nEnd);
                if ( !b )
                {
                    s_cInstance.DeleteTrace(i);
                }
            }
        }
    }

    //----------------------------------------
    /// <summary>
    /// かんたんトレース対象演出のキャラクタ削除（除外指定）
    /// </summary>
    /// <param name="cChara">キャラクタ</param>
    //----------------------------------------
    public static void EasyDelCharaEffectExpt(CharaBase cChara, EffectID.EEFECT_ID eEffectID)
    {
        if (s_cInstance != null)
        {
            s_cInstance.DelCharaEffectExpt(cChara, eEffectID);
        }
    }


    //----------------------------------------
    /// <summary>
    /// エフェクトオブジェクトのアクティブフラグセット
    /// </summary>
    /// <param name="nArrayID">エフェクトインデックス</param>
    /// <param name="bActive">アクティブフラグ</param>
    //----------------------------------------
    public void SetActiveEffect(int nArrayID, bool bActive)
    {
        // The cached flag avoids redundant SetActive calls; it is correct only while every
        // activation change goes through this method or StartAction.
        if (m_abGameObjectActive[nArrayID] != bActive)
        {
            m_asGameObject[nArrayID].SetActive(bActive);
            m_abGameObjectActive[nArrayID] = bActive;
        }
    }

    //----------------------------------------
    /// <summary>
    /// エフェクトサイズ補正情報の初期化
    /// </summary>
    /// <param name="nArrayID">配列ID</param>
    /// <param name="cObj">エフェクトオブジェクト</param>
    //----------------------------------------
    void InitScaleInfo(int nArrayID, GameObject cObj)
    {
        // 最大５つのマテリアルに対応
        Renderer[] acRenderer = cObj.GetComponentsInChildren<Renderer>();
        // At most five renderers are recorded: with eight found, m_nRendererNum is 5 and SetScale
        // touches only the first five.
        int nRendererNum = acRenderer.Length;
        if (nRendererNum > 5)
        {
            nRendererNum = 5;
        }

        // 通常初回以外はObj再生成の場合のみ
        if (m_acScaleInfo[nArrayID] == null)
        {
            // A scale entry is created only when the slot has none, as on first build or after
            // EndAction nulled it.
            m_acScaleInfo[nArrayID] = new EffectScaleInfo();
        }

        // パーティクル描画情報の初期化
        for (int i = 0; i < nRendererNum; ++i)
        {
            m_acScaleInfo[nArrayID].m_avBasicPos[i] = acRenderer[i].transform.localPosition;
        }

        m_acScaleInfo[nArrayID].m_acRenderer = acRenderer;
        m_acScaleInfo[nArrayID].m_nRendererNum = nRendererNum;
        // Scale 1 marks the prefab's original size, so a later SetScale(1.0f) does nothing.
        m_acScaleInfo[nArrayID].m_fScale = 1.0f;
    }

    //----------------------------------------
    /// <summary>
    /// エフェクトオブジェクトのスケーリングマテリアル変更
    /// </summary>
    /// <param name="nArrayID">エフェクトインデックス</param>
    /// <param name="fScale">サイズスケール</param>
    //----------------------------------------
    void SetScale(int nArrayID, float fScale)
    {
        // Skips slots without scale info and changes of 0.01 or less: cached 1.0 with a request of
        // 1.005 is ignored, while 1.5 is applied.
        if (m_acScaleInfo[nArrayID] != null && Mathf.Abs(m_acScaleInfo[nArrayID].m_fScale - fScale) > 0.01f)
        {
            // スケール変化量
            Vector4 vScale;
            // Uniform scale in x, y and z, with w fixed at 1, is what the _Scaling shader vector
            // receives.
            vScale.x = vScale.y = vScale.z = fScale;
            vScale.w = 1.0f;

            int nMax = m_acScaleInfo[nArrayID].m_nRendererNum;
            Renderer cRenderer = null;

            for (int i = 0; i < nMax; ++i)
            {
                cRenderer = m_acScaleInfo[nArrayID].m_acRenderer[i];
                // Base local positions are multiplied by the scale: base (0,2,0) at 1.5 becomes
                // (0,3,0). Renderer.material gives each renderer its own material instance, so the
                // vector changes only this copy.
                if( cRenderer != null )
                {
                    // 位置情報
                    cRenderer.transform.localPosition = m_acScaleInfo[nArrayID].m_avBasicPos[i] * fScale;

                    // スケールシェーダー
                    cRenderer.material.SetVector("_Scaling", vScale);
                }
            }

            // Caching the applied scale lets the check above skip the renderer loop on repeated
            // plays at the same size.
            m_acScaleInfo[nArrayID].m_fScale = fScale;  // cache
        }
    }

    //----------------------------------------
    /// <summary>
    /// スケール情報をリセット
    /// </summary>
    /// <param name="cInfo">スケール情報</param>
    //----------------------------------------
    void ResetScaleInfo(ref EffectScaleInfo cInfo)
    {
        if (cInfo == null)
        {
            return;
        }

        cInfo.m_acRenderer = null;
        cInfo.m_fScale = 1.0f;
        cInfo.m_nRendererNum = 0;
        // Because cInfo is passed by ref, this nulls the caller's array element, so InitScaleInfo
        // makes a new entry next time.
        cInfo = null;
    }

    //----------------------------------------
    /// <summary>
    /// すべてのタイプのエフェクトを消去する
    /// </summary>
    //----------------------------------------
    public static void EasyClearEffectAll()
    {
        if (s_cInstance != null)
        {
            s_cInstance.ClearEffectAll();
        }
    }
    //----------------------------------------
    /// <summary>
    /// すべてのタイプのエフェクトを消去
    /// </summary>
    //----------------------------------------
    public void ClearEffectAll()
    {
        // Stops and parks every slot with a system, and clears its trace record without
        // deactivating the object.
        for (int i = 0; i < m_acParticle.Length; ++i)
        {
            if (m_acParticle[i] != null && m_asGameObject[i] != null)
            {
                m_asGameObject[i].transform.position = s_vLostPos;
                m_acParticle[i].Stop();
                m_asTraceData[i].m_bEnable = false;
                m_asTraceData[i].m_cTransform = null;
                m_asTraceData[i].m_cChara = null;
            }
        }

        // The trace list is emptied, so nothing is moved until new traced plays register again.
        m_asTracePlayID.Clear();
    }

    //----------------------------------------
    /// <summary>
    /// エフェクトの描画ON / OFF
    /// </summary>
    //----------------------------------------
    public static void SetAllDraw(bool bDrawFlag)
    {
        // Moves only the parent; children keep their local offsets, so parking the parent lifts
        // every parented effect by 50 units. Needs m_cEffectSet, which StartAction creates only
        // while drawing is on.
        if (bDrawFlag)
        {
            s_cInstance.m_cEffectSet.transform.position = GlobalParam.vZero;
        }
        else
        {
            s_cInstance.m_cEffectSet.transform.position = s_vLostPos;
        }
    }

    //------------------
    // エフェクト描画フラグ
    //------------------
    public static bool GetDrawFlag()
    {
        return s_bEffectDraw;
    }
    public static void SetDrawFlag( bool bFlag )
    {
        // Takes effect for later plays and for whether the next StartAction builds the pool;
        // effects already playing are not hidden.
        s_bEffectDraw = bFlag;
    }
}

//----------------------------------------
/// <summary>
/// トレース再生演出用パラメータ
/// </summary>
//----------------------------------------
public class SEffectParam
{
    public GameObject           m_cEffect;
    public ParticleSystem       m_cParticleSystem;
    public float                m_fTime;
    public bool                 m_bStart;
}

//----------------------------------------
/// <summary>
/// トレースディレクション対応エフェクトパラメータ
/// </summary>
//----------------------------------------
public class SEffectDirParam
{
    public GameObject[]         m_cEffect;
    public int                  m_nDir;
    public bool                 m_bStart;
}
