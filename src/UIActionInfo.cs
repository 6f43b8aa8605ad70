/*
 * Runs the in-game action HUD. Each frame it shows the stall's remaining life as a number and a
 * fill gauge. It also refreshes a minimap texture through MapManager and places the player, stall,
 * boss and damaged-shop icons by turning minimap UV coordinates into local offsets. Outside code
 * pushes the money, heal-item and sushi-worker counters through the UISet methods, and most of
 * them replay a pop-up clip. Start creates the texture and hides tutorial-only elements. Update
 * keeps calling CreateMinimap until it reports success and then switches to UpdateMiniMap. House
 * and damaged-shop markers are clones of hidden template sprites.
 */
using UnityEngine;
using System.Collections.Generic;


// -----------------------------
// アクション情報
// -----------------------------
public class UIActionInfo : UIPartsBase
{
    //=====================================================
    // 定数
    //=====================================================

    private const int MINIMAP_TEXTURE_SIZE = 256;


    //=====================================================
    // サブクラス(定義）
    //=====================================================

    // ------------------------
    // ボタンタイプ
    // ------------------------
    public enum EBUTTON_TYPE
    {
        /// <summary>
        /// OnClick_Select casts its button number straight to this enum, so button numbers start at
        /// 1. Only ePauseButton has a handler; eSushiButton (2) passes through the switch with no
        /// effect.
        /// </summary>
        ePauseButton = 1,           // ポーズボタン
        eSushiButton,               // すし職人ボタン
    }


    //=====================================================
    // public メンバ変数
    //=====================================================

    // 販売所ボタンぐるり
    [SerializeField]
    private GameObject m_ObjShopBG;

    // 販売所ポーションボタン
    [SerializeField]
    private GameObject m_ObjPotion;

    // お金ボタン
    [SerializeField]
    private GameObject m_ObjMoney;

    // 所持寿司ボタン
    [SerializeField]
    private GameObject m_ObjHaveSushi;

    // 販売所ポーションボタンの経過時間ゲージイメージ
    [SerializeField]
    private UISprite m_ShopGauge;

    // 販売所ポーションボタンの経過時間
    [SerializeField]
    private UILabel m_TimeLabel;


    // ミニマップ作成されてるかフラグ
    private bool m_bMinimapCreated;

    /// <summary>
    /// Its width and height scale every UV position into a local icon offset, so icons follow the
    /// displayed size of this widget rather than MINIMAP_TEXTURE_SIZE.
    /// </summary>
    [SerializeField]
    private UITexture m_MinimapTexture;

    [SerializeField]
    private UISprite m_cMinimapPlayer;

    [SerializeField]
    private UISprite m_cMinimapSushiStall;

    [SerializeField]
    private UISprite m_cMinimapBass;

    /// <summary>
    /// Template only: Start hides it, and AddMiniMapHouse clones it once for each house and places
    /// the clone next to it.
    /// </summary>
    [SerializeField]
    private UISprite m_cMinimapHouse;

    /// <summary>
    /// Template for damaged-shop markers. AddMiniMapCharaDamage clones it and activates the clone.
    /// </summary>
    [SerializeField]
    private UISprite m_cMinimapCharaShop;

    /// <summary>
    /// Seconds a damaged-shop marker stays visible. It restarts from this value when the same shop
    /// is reported again.
    /// </summary>
    [SerializeField]
    private float m_fMinimapCharaTime = 2.0f;


    /// <summary>
    /// Holds the clones added by AddMiniMapHouse. The capacity of 8 is only a starting size, not a
    /// limit.
    /// </summary>
    private List<UISprite> m_listMiniMapHouse = new List<UISprite>(8);


    /// <summary>
    /// Markers that are live now. UpdateMiniMap counts each one down and destroys it when its time
    /// runs out or its shop is dead.
    /// </summary>
    private List<ShopSprite> m_listMiniMapShopChara = new List<ShopSprite>(8);


    /// <summary>
    /// Passed by ref to MapManager, which fills in the texture pixels and the UV positions of the
    /// player, stall, boss and houses that this class reads back.
    /// </summary>
    private MiniMapParameter m_cMinimapParam = new MiniMapParameter();

    /// <summary>
    /// Scratch positions rewritten every frame; their z stays 0 because only x and y are ever
    /// assigned.
    /// </summary>
    private Vector3 m_vPlayerPos;
    private Vector3 m_vSushiStallPos;
    private Vector3 m_vBossPos;


    // 所持金数
    [SerializeField]
    private UILabel m_MoneyLabel;
    
    // エナジーパック数
    [SerializeField]
    private UILabel m_StallHealLabel;

    // プレイヤー所持職人数
    [SerializeField]
    private UILabel m_PlayerSushiLabel;

    // 売った職人数
    [SerializeField]
    private UILabel m_SellSushiLabel;

    // 売る目標職人数
    [SerializeField]
    private UILabel m_SellGoalLabel;


    // お金演出
    [SerializeField]
    private Animation m_MoneyAnim;

    /// <summary>
    /// Pop-up animation for the heal-item counter, played by UISetHealItem.
    /// </summary>
    [SerializeField]
    private Animation m_StallHealAnim;

    [SerializeField]
    private Animation m_PlayerSushiAnim;

    [SerializeField]
    private Animation m_SellSushiAnim;


    // ポーズボタン
    [SerializeField]
    private GameObject m_cPauseButton;



    //=====================================================
    // アクション情報表示 実行・停止
    //=====================================================

    // Use this for initialization
    protected void Start()
    {
        // ミニマップ初期化
        if (m_MinimapTexture != null)
        {
            // テクスチャ作成
            m_cMinimapParam.m_nPixcelRate = 0;
            // The texture is 256x256 pixels and is handed to the UITexture so that MapManager can
            // draw into the same object.
            m_cMinimapParam.m_cMiniMapTexture = new Texture2D(MINIMAP_TEXTURE_SIZE, MINIMAP_TEXTURE_SIZE);

            // 表示
            m_MinimapTexture.mainTexture = m_cMinimapParam.m_cMiniMapTexture;
        }
        
        // Hides the house template so that only positioned clones show on the minimap.
        if (m_cMinimapHouse != null)
        {
            m_cMinimapHouse.enabled = false;
        }
        // A false flag makes Init or Update try to build the minimap.
        m_bMinimapCreated = false;



        // [tutorial]チュートリアルのみ、ポーズと寿司のボタンを消す
        if( GameParam.GetActionGameMode() == EACTION_GAME_MODE.TUTORIAL )
        {
            // In tutorial mode the stall icon is hidden only when the pause button exists; without
            // a pause button it stays visible.
            if( m_cPauseButton != null )
            {
                m_cPauseButton.SetActive(false);

                // チュートリアル時は、寿司屋のアイコンを表示しない
                m_cMinimapSushiStall.enabled = false;
            }
            else
            {
                m_cMinimapSushiStall.enabled = true;
            }
        }
        else
        {
            m_cMinimapSushiStall.enabled = true;
        }



        SetEnableSameFrameClicked( true );

        // チュートリアルモード以外はオンにする
        var bActive = true;
        // The same tutorial test is repeated here to hide the four shop, potion, money and
        // held-sushi buttons; every other mode shows them.
        if(GameParam.GetActionGameMode() == EACTION_GAME_MODE.TUTORIAL)
        {
            bActive = false;
        }

        if (m_ObjShopBG != null)
            m_ObjShopBG.SetActive(bActive);

        if (m_ObjPotion != null)
            m_ObjPotion.SetActive(bActive);

        if (m_ObjMoney != null)
            m_ObjMoney.SetActive(bActive);

        if (m_ObjHaveSushi != null)
            m_ObjHaveSushi.SetActive(bActive);
    }


    // ミニマップ以外はStart()で構築してしまうと、MapManagerのStart()でエラー
    public void Init()
    {
        // ミニマップ生成
        m_bMinimapCreated = false;

        // Nothing is built if MapManager has no instance yet; Update then keeps retrying.
        MapManager cMgr = MapManager.s_cInstance;
        if (cMgr != null)
        {
            // CreateMinimap returns whether it succeeded, and that result decides between create
            // and update on later frames.
            m_bMinimapCreated = cMgr.CreateMinimap( ref m_cMinimapParam );
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Runs every frame with no null checks, so the time label, gauge and minimap widgets must
        // all be assigned.
        ShopLifeUpdate();

        UpdateMiniMap();
    }


    // ----------------------------
    // 販売所の残り時間を表示
    // ----------------------------
    private void ShopLifeUpdate()
    {
        // 数字
        m_TimeLabel.text = GameParam.GetSushiStallLife().ToString();


        // ゲージ
        float fLifeRate = (float)GameParam.GetSushiStallLife() / (float)GameParam.GetSushiStallLifeMax();
        // Fill is current life over max life; for example, 30 of 60 gives 0.5, a half-full gauge.
        m_ShopGauge.fillAmount = fLifeRate;
    }


    // ----------------------------
    // ミニマップを更新
    // ----------------------------
    private void UpdateMiniMap()
    {
        MapManager cMgr = MapManager.s_cInstance;
        if (cMgr != null)
        {
            // 作成されたか？
            if (m_bMinimapCreated)
            {
                // Once the minimap is built, only the per-frame refresh runs.
                cMgr.UpdateMiniMap(ref m_cMinimapParam);
            }
            else
            {
                // If creation failed before, it is tried again every frame until it succeeds.
                m_bMinimapCreated = cMgr.CreateMinimap(ref m_cMinimapParam);
            }
        }


        // プレイヤーの位置・角度
        m_vPlayerPos.x = m_MinimapTexture.width * (m_cMinimapParam.m_vPlayerUV.x - 0.5f);
        // UV 0..1 becomes -size/2..+size/2, which centres it on the texture; for example, width
        // 256 and u = 0.75 give x = (0.75 - 0.5) * 256 = 64.
        m_vPlayerPos.y = m_MinimapTexture.height * (m_cMinimapParam.m_vPlayerUV.y - 0.5f);

        // 寿司屋
        m_vSushiStallPos.x = m_MinimapTexture.width * (m_cMinimapParam.m_vStallUV.x - 0.5f);
        m_vSushiStallPos.y = m_MinimapTexture.height * (m_cMinimapParam.m_vStallUV.y - 0.5f);

        // ボス
        m_vBossPos.x = m_MinimapTexture.width * (m_cMinimapParam.m_vEnemyHouseUV.x - 0.5f);
        m_vBossPos.y = m_MinimapTexture.height * (m_cMinimapParam.m_vEnemyHouseUV.y - 0.5f);


        // アイコンを更新
        m_cMinimapPlayer.transform.localPosition = m_vPlayerPos;
        m_cMinimapSushiStall.transform.localPosition = m_vSushiStallPos;
        // The boss icon is always moved, even when the next line hides it outside boss mode.
        m_cMinimapBass.transform.localPosition = m_vBossPos;

        // ボスモードでないならアイコンを隠す
        m_cMinimapBass.enabled = (GameParam.GetActionGameMode() == EACTION_GAME_MODE.BOSS);



        // キャラの位置
        Vector2 vUV = new Vector2();
        Vector3 vPos = new Vector3();
        // The loop runs backwards so that RemoveAt does not shift entries that have not been
        // visited yet.
        for (int i = m_listMiniMapShopChara.Count - 1; i >= 0; i--)
        {
            var cDmg = m_listMiniMapShopChara[i];
            // The timer drops by the global frame delta, so a 2-second marker lasts about 2
            // seconds of game time.
            cDmg.m_fAnimTime -= GlobalParam.s_DeltaTime;
            if (cDmg.m_cChara.IsDead() || cDmg.m_fAnimTime <= 0.0f)
            {
                // Destroys the cloned sprite's GameObject before the entry is removed, so no
                // marker is left orphaned.
                Object.Destroy(cDmg.m_cSprite.gameObject);
                m_listMiniMapShopChara.RemoveAt(i);
            }
            else
            {
                // Converts the shop's world position to minimap UV, which is then scaled with the
                // same centring rule as the fixed icons.
                cMgr.PositionToMiniMapUV(m_cMinimapParam, cDmg.m_cChara.m_vPos, ref vUV);

                vPos.x = m_MinimapTexture.width * (vUV.x - 0.5f);
                vPos.y = m_MinimapTexture.height * (vUV.y - 0.5f);
                cDmg.m_cSprite.transform.localPosition = vPos;
            }
        }
    }


    // ----------------------------
    // お金の値セット
    // ----------------------------
    public void UISetMoney(int nMoney)
    {
        // お金の値
        m_MoneyLabel.text = nMoney.ToString();

        // ポップアップ
        StartActionInfoAnim(m_MoneyAnim, "UIActionInfo_ParamCount_In");
    }


    // ----------------------------
    // 回復アイテムの個数をセット
    // ----------------------------
    public void UISetHealItem(int nHealItemCount)
    {
        // 回復アイテムの個数
        m_StallHealLabel.text = nHealItemCount.ToString();

        // ポップアップ
        StartActionInfoAnim(m_StallHealAnim, "UIActionInfo_ParamCount_In");
    }


    // ----------------------------
    // プレイヤーの獲得した職人数をセット
    // ----------------------------
    public void UISetPlayerSushiCount(int nHaveSushiCount)
    {
        // 職人の数
        m_PlayerSushiLabel.text = nHaveSushiCount.ToString();

        // ポップアップ
        StartActionInfoAnim(m_PlayerSushiAnim, "UIActionInfo_ParamCount_In");
    }



    // ----------------------------
    // 配った職人の数をセット
    // ----------------------------
    public void UISetSellSushiCount(int nSushiCount)
    {
        // 配った職人の数
        m_SellSushiLabel.text = nSushiCount.ToString();

        // ポップアップ
        StartActionInfoAnim(m_SellSushiAnim, "UIActionInfo_SushiCount_In");
    }

    /// <summary>
    /// Sets the goal counter without any pop-up animation, unlike the other counters.
    /// </summary>
    public void UISetGoalSushiCount(int nGoalCount)
    {
        // 配った職人の数
        m_SellGoalLabel.text = nGoalCount.ToString();
	}


    // 寿司演出開始
    private void StartActionInfoAnim(Animation cStartAnim, string sAnimName)
    {
        //! @note sAnimName
        //! UIActionInfo_ParamCount_In001
        //! UIActionInfo_ParamCount_In003
        //! UIActionInfo_ParamCount_In005

        foreach (AnimationState state in cStartAnim)
        {
            // A substring match, so "UIActionInfo_ParamCount_In" selects a state such as
            // "UIActionInfo_ParamCount_In001". The first match in enumeration order wins.
            if (state.name.Contains(sAnimName))
            {
                // Stop halts every clip on the component so that only the chosen clip plays.
                cStartAnim.animation.Stop();
                cStartAnim.animation.Play(state.name);
                break;
            }
        }
    }


    // ------------------------
    // 選択
    // ------------------------
    public override void OnClick_Select(GameObject go, int nNum)
    {
        // ボタンタイプ
        switch( (EBUTTON_TYPE)nNum )
        {
            // Any other button number is ignored.
            case EBUTTON_TYPE.ePauseButton:
                ClickPauseButton();
                break;
        }
    }


    // ------------------------
    // ポーズボタンを押下した
    // ------------------------
    void ClickPauseButton()
    {
        // When the pause menu is disabled, the click produces neither the sound nor the menu.
        if (!GameParam.GetPauseMenuEnable())
        {
            return;
        }

        SoundManager.EasyPlaySE(SoundLabel.SE.PAUSE01, null);


        // ポーズメニュー開く
        SceneAction_UI.EasySetActiveUIPauseTop( true, true );
    }


    //--------------------------
    // ミニマップにスカイツリーを追加する
    // @param nHouseIndex : 家の配列番号
    //--------------------------
    public void AddMiniMapHouse( int nHouseIndex )
    {
        // Without the template there is nothing to clone, so the house is logged and skipped.
        if (m_cMinimapHouse == null)
        {
            DBGLog.Error("[ERROR] UIActionInfo.AddMiniMapHouse() : m_cMinimapHouse == null...");
            return;
        }

        
        UISprite cHouse = UnityEngine.Object.Instantiate(m_cMinimapHouse) as UISprite;
        if (cHouse == null)
        {
            DBGLog.Error("[ERROR] UIActionInfo.AddMiniMapHouse() : cHouse == null...");
            return;
        }

        // 位置
        Vector3 vPos = new Vector3();
        // nHouseIndex must be a valid index into m_avNPCHouseUV, which the minimap parameter must
        // already have filled in.
        vPos.x = m_MinimapTexture.width * (m_cMinimapParam.m_avNPCHouseUV[nHouseIndex].x - 0.5f);
        vPos.y = m_MinimapTexture.height * (m_cMinimapParam.m_avNPCHouseUV[nHouseIndex].y - 0.5f);
        vPos.z = 0.0f;

        // 配置
        cHouse.transform.parent = m_cMinimapHouse.transform.parent;
        // The parent is set first, so this position, scale and rotation are relative to the
        // template's parent.
        cHouse.transform.localPosition = vPos;
        cHouse.transform.localScale = GlobalParam.vOne;
        cHouse.transform.localRotation = m_cMinimapHouse.transform.localRotation;


        // 表示
        cHouse.enabled = true;


        // リスト登録
        m_listMiniMapHouse.Add(cHouse);
    }


    /// <summary>
    /// Pairs one marker sprite with the shop it tracks and the seconds it has left.
    /// </summary>
    class ShopSprite
    {
        public UISprite m_cSprite;
        public float m_fAnimTime;
        public CharaShop m_cChara;
        public ShopSprite( UISprite cSprite, CharaShop cChara, float fAnimTime)
        {
            m_cSprite = cSprite;
            m_cChara = cChara;
            m_fAnimTime = fAnimTime;
        }
    }


    /// <summary>
    /// A shop that already has a marker only gets its timer reset, so each shop has at most one
    /// marker.
    /// </summary>
    public void AddMiniMapCharaDamage( CharaShop cShop )
    {
        for (int i = 0; i < m_listMiniMapShopChara.Count; ++i)
        {
            if (m_listMiniMapShopChara[i].m_cChara == cShop)
            {
                m_listMiniMapShopChara[i].m_fAnimTime = m_fMinimapCharaTime;
                return;
            }
        }

        // The new marker is placed on the next UpdateMiniMap; until then it sits wherever the
        // clone starts.
        UISprite cSprite = UnityEngine.Object.Instantiate(m_cMinimapCharaShop) as UISprite;
        cSprite.transform.parent = m_cMinimapCharaShop.transform.parent;
        cSprite.transform.localScale = GlobalParam.vOne;
        cSprite.transform.localRotation = m_cMinimapCharaShop.transform.localRotation;
        cSprite.gameObject.SetActive( true );

        m_listMiniMapShopChara.Add(new ShopSprite( cSprite, cShop, m_fMinimapCharaTime));
    }

    /// <summary>
    /// With GetMiniMapCharaDamageLocalPosition, valid indexes run from 0 to count-1, and the order
    /// shifts as expired markers are removed.
    /// </summary>
    public int GetMiniMapCharaDamageCount()
    {
        return m_listMiniMapShopChara.Count;
    }

    public Vector3 GetMiniMapCharaDamageLocalPosition( int nIndex )
    {
        return m_listMiniMapShopChara[nIndex].m_cSprite.transform.localPosition;
    }
}
