/*
 * Shows the owned characters as a grid of buttons and the selected character's stats in a detail
 * area, and asks the server to make the selected character the current one. UIStart opens the
 * panel and runs Init, then Show, then UpdateButton. Init builds or refreshes one CharaList per
 * button from GameParam's character list. Show refreshes stats, the list and the detail view from
 * those records. m_nSelect (cursor) and m_nDecide (check mark) are both indices into m_listButton.
 * A confirm runs OnClick_OK, the dialog, ConnectServerDialogCallback and then
 * DesideCharaDialogCallback, with clicks locked throughout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICharaChange : UIPartsBase
{
	private const int m_nCHARATEXTURESIZE_X = 256;
	private const int m_nCHARATEXTURESIZE_Y = 278;

	/// <summary>
	/// Rarity star sprites; UpdateDetailView disables them all, then enables the first Rare
	/// entries.
	/// </summary>
	[SerializeField]
	private List<UISprite> m_cCharaRare = new List<UISprite>();

	[SerializeField]
	private UILabel m_LabelName;
	[SerializeField]
	private UILabel m_LabelLife;
	[SerializeField]
	private UILabel m_LabelAttack;
	[SerializeField]
	private UILabel m_LabelGuard;
	[SerializeField]
	private UILabel m_Labelcharge;
	[SerializeField]
	private UILabel m_Labelcritical;
	[SerializeField]
	private UILabel m_LabelSkill1;
	[SerializeField]
	private UILabel m_LabelSkill2;
	[SerializeField]
	private UILabel m_LabelWeapon;
	[SerializeField]
	private UILabel m_LabelLv;
	[SerializeField]
	private UISprite m_NextExpGauge;
	[SerializeField]
	private UISprite m_AttrIcon;
	[SerializeField]
	private UILabel m_AttrLabel;
	[SerializeField]
	private UILabel m_LabelNextLv;
	[SerializeField]
	private UISprite m_MaxSprLv;
	[SerializeField]
	private UITexture m_CharaTexture;

	[SerializeField]
	private GameObject m_ScrollView;
	[SerializeField]
	private GameObject m_objCursol;
	[SerializeField]
	private GameObject m_objCheck;
	[SerializeField]
	private GameObject m_objButton;

	[SerializeField]
	private UICharaDetail m_cCharaDetile;
	[SerializeField]
	private UIButton m_cButtonDecide;
	[SerializeField]
	private UILabel m_cLabelDecide;

	/// <summary>
	/// Indexed by ECHARACHANGE_CHARASATATE, so this list and m_cPlusVal each need at least MAX
	/// (five) entries in that order.
	/// </summary>
	[SerializeField]
	private List<UISprite> m_cPlusSpr = new List<UISprite>();
	[SerializeField]
	private List<UILabel> m_cPlusVal = new List<UILabel>();

	/// <summary>
	/// Grid spacing for cloned buttons. With the defaults, index 7 lands in column 7 % 5 = 2 and
	/// row 7 / 5 = 1, so it sits at the template position plus (230, -125).
	/// </summary>
	[SerializeField]
	private int m_nCHARAICONOFFSET_X = 115;
	[SerializeField]
	private int m_nCHARAICONOFFSET_Y = -125;
	[SerializeField]
	private int m_nCHARALIST_WIDE = 5; //固定値

	/// <summary>
	/// Owned-character count at the last rebuild. Init compares it with the current list to choose
	/// between rebuilding and refreshing, and it bounds which buttons are shown and read.
	/// </summary>
	private int m_nCharaCount;
	private enum ECHARACHANGE_CHARASATATE
	{
		eCHARA_HP,
		eCHARA_ATK,
		eCHARA_DEF,
		eCHARA_CRT,
		eCHARA_SATK,
		MAX,
	}
	private enum ECHARACHANGE_SATATE
	{
		eCHARA_CHANGE,
		eCHARA_DETILE,
		MAX,
	}
	/// <summary>
	/// Set to eCHARA_DETILE while the history panel is open; Update polls that panel to return to
	/// eCHARA_CHANGE.
	/// </summary>
	private ECHARACHANGE_SATATE m_eThisState = ECHARACHANGE_SATATE.eCHARA_CHANGE;

	// キャラの一覧
	public class CharaList
	{
		public CharaEntity m_cCharaUsrData;
		public int		m_nID;
		public int		m_nPlayerID;
		public string	m_sName;
		public int		m_nLevel;
		public int		m_nAttack;
		public int		m_nDefense;
		public int		m_nExp;
		public int		m_nNextExp;
		public int		m_nLife;
		public int		m_nCritical;	// クリティカル率
		public int		m_nCharge;
		public int[] m_anSkillID;
	}

	public class UIStatusButton
	{
		public GameObject m_Button;
		public UILabel m_Level;
		public UISprite m_Gauge;
		public UISprite m_Icon;
		public GameObject m_Lock;

		public CharaList m_cCharaList;

		/// <summary>
		/// The button must have children named "LvLabel", "Gauge" and "Icon", or the GetComponent
		/// calls run on a missing transform.
		/// </summary>
		public UIStatusButton(GameObject objButton, CharaList cCharaList)
		{
			m_Button	= objButton;
			m_Level		= objButton.transform.FindChild("LvLabel").GetComponent<UILabel>();
			m_Gauge		= objButton.transform.FindChild("Gauge").GetComponent<UISprite>();
			m_Icon		= objButton.transform.FindChild("Icon").GetComponent<UISprite>();
			m_cCharaList	= cCharaList;
		}
	};

	// 変数
	List<UIStatusButton> m_listButton = new List<UIStatusButton>();

	/// <summary>
	/// m_nDecide is the confirmed character's button index and m_nSelect the cursor's; the decide
	/// button is enabled only while they differ.
	/// </summary>
	int m_nDecide	= 0;
	int m_nSelect	= 0;

	/// <summary>
	/// Local position of the template button; it is the origin of the cloned grid.
	/// </summary>
	Vector3 m_vInitListPos = GlobalParam.vZero;

	// Use this for initialization
	protected void Start ()
	{
		// Scene children whose names contain "Select" become the first buttons, in child order and
		// with no data. Init assigns them characters by that same index.
		m_eState = UIPartsBase.STATE.Close;

		m_vInitListPos = m_objButton.transform.localPosition;

		m_listButton.Clear();
		for (int i = 0; i < m_ScrollView.transform.childCount; ++i)
		{
			GameObject obj = m_ScrollView.transform.GetChild(i).gameObject;

			if (obj.name.Contains("Select"))
			{
				m_listButton.Add(new UIStatusButton(obj, null));
			}
		}

		//管理クラスに追加
		UISceneManager.AddUI(this, EUI_TYPE.eUICHARASELECT);
	}

	public void Init()
	{
		// Entities are refreshed before the list is read, so GetCharaEntity returns current
		// values.
		GameParamUtil.RefreshEntityList();

		List<CharacterUsrd> listChara = GameParam.GetCharacterList();

		//所持キャラが変更されていたら再生成
		if (m_nCharaCount != listChara.Count)
		{
			m_nCharaCount = listChara.Count;

			CharaData cCharaData = CharaData.s_cInstance;

			//データを入力
			for (int i = 0; i < listChara.Count; ++i)
			{
				CharaEntity cCharaUsrDat = GameParamUtil.GetCharaEntity(listChara[i]);

				CharaList cCharaList = new CharaList();

				cCharaList.m_cCharaUsrData = cCharaUsrDat;
				cCharaList.m_nPlayerID = cCharaUsrDat.m_nPlayerID;
				cCharaList.m_sName = cCharaUsrDat.m_cCharaParam.GetName();
				cCharaList.m_nAttack = cCharaUsrDat.m_nAttack;
				cCharaList.m_nDefense = cCharaUsrDat.m_nDefense;
				cCharaList.m_nExp = cCharaUsrDat.m_nExp;
				cCharaList.m_nCritical = cCharaUsrDat.m_nCritical;
				cCharaList.m_nCharge = cCharaUsrDat.m_nSkill;
				cCharaList.m_nLevel = cCharaUsrDat.m_nLevel;
				cCharaList.m_nLife = cCharaUsrDat.m_nLife;
				cCharaList.m_anSkillID = cCharaUsrDat.m_nActiveSkillID;
				if (cCharaData != null)
				{
					// Experience still needed for the next level. For example, GetLevelUpExp(5) =
					// 500 with 420 exp gives 80. Without a CharaData instance the field stays 0.
					cCharaList.m_nNextExp = cCharaData.GetLevelUpExp(cCharaList.m_nLevel) - cCharaUsrDat.m_nExp;
				}

				if (i < m_listButton.Count)
				{
					m_listButton[i].m_cCharaList = cCharaList;
				}
				else
				{
					//生成キャラリストの方が大きければ合わせる
					GameObject objButton = Instantiate(m_objButton) as GameObject;
					// Assigning transform.parent keeps world scale, so the scale is reset to one
					// before placing the clone on the grid.
					objButton.transform.parent = m_objButton.transform.parent;
					objButton.transform.localScale = GlobalParam.vOne;
					objButton.transform.localPosition = new Vector3(m_vInitListPos.x + (m_nCHARAICONOFFSET_X * (i % m_nCHARALIST_WIDE)), m_vInitListPos.y + (m_nCHARAICONOFFSET_Y * (i / m_nCHARALIST_WIDE)), 0);
					// Names use two digits, so index 3 becomes "CharaSelect03".
					objButton.name = "CharaSelect" + i.ToString("00");
					objButton.SetActive(true);

					UIStatusButton cStatusButtun = new UIStatusButton(objButton, cCharaList);

					//リストに登録する
					m_listButton.Add(cStatusButtun);
				}

				m_listButton[i].m_Icon.spriteName = "ui_icon_" + cCharaList.m_cCharaUsrData.m_cCharaParam.MdNm;
			}
		}
		else
		{
			ResetCharaData();
		}

		// If no button matches the current ID, m_nSelect and m_nDecide keep their earlier values.
		string strCurrentCharaID = GameParam.GetCurrentCharacter();

		// Only buttons within the owned count are checked, since a scene button beyond it may
		// still hold the null it got in Start.
		for (int i = 0; i < m_listButton.Count && i < m_nCharaCount; ++i)
		{
			//選択しているキャラを表示する
			if (strCurrentCharaID == m_listButton[i].m_cCharaList.m_cCharaUsrData.m_cCharaUsrd.ID)
			{
				m_nSelect = i;
				ChangeChara(i);
				m_objCursol.transform.position = m_listButton[i].m_Button.transform.position;
			}
		}
	}

	/// <summary>
	/// Entries are matched to the character list by index; buttons beyond the list length are
	/// skipped.
	/// </summary>
	void ResetCharaData()
	{
		// Refreshes only identity, level, exp and skills. Combat stats are refreshed later by
		// UpdateListParam during Show.
		List<CharacterUsrd> listChara = GameParam.GetCharacterList();

		for (int i = 0; i < m_listButton.Count && i < listChara.Count; ++i)
		{
			CharaEntity cCharaUsrDat = GameParamUtil.GetCharaEntity(listChara[i]);
			CharaList cCharaList = m_listButton[i].m_cCharaList;

			cCharaList.m_cCharaUsrData = cCharaUsrDat;
			cCharaList.m_nPlayerID = cCharaUsrDat.m_nPlayerID;
			cCharaList.m_sName = cCharaUsrDat.m_cCharaParam.GetName();
			cCharaList.m_nExp = cCharaUsrDat.m_nExp;
			cCharaList.m_nLevel = cCharaUsrDat.m_nLevel;
			cCharaList.m_anSkillID = cCharaUsrDat.m_nActiveSkillID;
			if (CharaData.s_cInstance != null)
			{
				cCharaList.m_nNextExp = CharaData.s_cInstance.GetLevelUpExp(cCharaList.m_nLevel) - cCharaUsrDat.m_nExp;
			}
			m_listButton[i].m_Icon.spriteName = "ui_icon_" + cCharaUsrDat.m_cCharaParam.MdNm;
		}
	}

	public override void UIStart()
	{
		ServerLogUtil.EasyDevLog("UICharaChange.UIStart");

		UISceneManager.UITitleChange(EGAMETEXT.UI_STATUS);

		//表示
		if (GetState() != UIPartsBase.STATE.Open) ChangeState(UIPartsBase.STATE.Open);

		Init(); //データ取得直書き
		Show(); //データ表示
		
		OccurEventUtility.CheckStartEventStatusTop();

		//▼ボタン状態更新
		UpdateButton();
	}

	public override void UIClose()
	{
		if (GetState() != UIPartsBase.STATE.Close)
			ChangeState(UIPartsBase.STATE.Close);
	}

	// Update is called once per frame
	void Update ()
	{
		//パネルが閉じた時の状態差し戻し
		if (m_eThisState == ECHARACHANGE_SATATE.eCHARA_DETILE)
		{
			if (!m_cCharaDetile.GetExec())
			{
				m_eThisState = ECHARACHANGE_SATATE.eCHARA_CHANGE;

				SetLockClick(false);
			}
		}
	}

	public void Show()
	{
		// Show and Hide move the panel on and off screen by position and never deactivate it.
		transform.localPosition = GlobalParam.vZero;

		//リストを更新する
		UpdateListParam();

		//View関連
		UpdateListView();
		UpdateDetailView();

		//▼ボタン状態更新
		UpdateButton();
	}

	public void Hide()
	{
		transform.localPosition = new Vector3(1000, 0, 0);
	}

	/// <summary>
	/// 詳細欄の表示を更新
	/// </summary>
	private void UpdateDetailView()
	{
		// Nothing is drawn when the cursor index is beyond the owned characters.
		if (m_nSelect < m_nCharaCount)
		{
			CharaList cCharaUsrDat = m_listButton[m_nSelect].m_cCharaList;

			//現在のステータスを表示
			m_LabelName.text = cCharaUsrDat.m_sName;

			m_LabelLife.text = cCharaUsrDat.m_nLife.ToString();
			m_LabelAttack.text = cCharaUsrDat.m_nAttack.ToString();
			m_LabelGuard.text = cCharaUsrDat.m_nDefense.ToString();
			m_Labelcharge.text = cCharaUsrDat.m_nCharge.ToString();
			m_Labelcritical.text = cCharaUsrDat.m_nCritical.ToString();

			string strWeapon = GameParamUtil.GetWeaponName(cCharaUsrDat.m_cCharaUsrData);

			bool bSkill01 = cCharaUsrDat.m_cCharaUsrData.m_cUISkillSet.IsSkillOpen(0, 0);
			bool bSkill02 = cCharaUsrDat.m_cCharaUsrData.m_cWeaponSet.IsSkillOpen(0);

			m_LabelSkill1.text = (bSkill01) ? CharaData.GetActiveSkillText(cCharaUsrDat.m_cCharaUsrData.m_cCharaParam, 0) : "-";
			m_LabelSkill2.text = (bSkill02) ? CharaData.GetActiveSkillText(cCharaUsrDat.m_cCharaUsrData.m_cCharaParam, 1) : "-";

			m_LabelWeapon.text = strWeapon;

			// Shown as level over cap, for example "12/40"; the max sprite appears only when they
			// are equal.
			m_LabelLv.text = cCharaUsrDat.m_nLevel.ToString() + "/" + cCharaUsrDat.m_cCharaUsrData.m_cCharaUsrd.levelCap.ToString();
			m_MaxSprLv.enabled = cCharaUsrDat.m_nLevel == cCharaUsrDat.m_cCharaUsrData.m_cCharaUsrd.levelCap;

			m_LabelNextLv.text = cCharaUsrDat.m_nNextExp.ToString();

			//形状変化武器は前面に表示
			WeaponBallEntity nCharaBallID = null;
			// Takes the first of five weapon-ball slots whose icon ID is 4 or less and skips
			// higher IDs. Example: slot 0 with icon 7 is skipped and slot 1 with icon 3 gives
			// "ui_status_weapon_icon_03". With no match the label is shown in place of the icon.
			for (int i = 0; i < 5; i++)
			{
				//装着ボールデータを取得
				nCharaBallID = cCharaUsrDat.m_cCharaUsrData.m_cWeaponSet.GetWeaponBall(i);
				if (nCharaBallID != null)
				{
					if (nCharaBallID.m_nIconID > 4)
					{
						nCharaBallID = null;
					}
					else
					{
						break;
					}
				}
			}

			if (nCharaBallID != null)
			{
				m_AttrIcon.spriteName = "ui_status_weapon_icon_" + nCharaBallID.m_nIconID.ToString("00");
			}

			m_AttrIcon.enabled = (nCharaBallID != null);
			m_AttrLabel.enabled = (nCharaBallID == null);

			//アイコン
			m_listButton[m_nSelect].m_Icon.spriteName = "ui_icon_" + cCharaUsrDat.m_cCharaUsrData.m_cCharaParam.MdNm;

			//テクスチャ
			m_CharaTexture.mainTexture = Resources.Load(cCharaUsrDat.m_cCharaUsrData.m_cCharaParam.GetEventImageFilePath()) as Texture2D;

			//レア表示
			for (int i = 0; i < m_cCharaRare.Count; i++)
			{
				m_cCharaRare[i].enabled = false;
			}
			// Rare 3 enables the first three star sprites.
			for (int i = 0; i < cCharaUsrDat.m_cCharaUsrData.m_cCharaParam.Rare; i++)
			{
				m_cCharaRare[i].enabled = true;
			}

			CharaData cCharaData = CharaData.s_cInstance;

			int nNextLv1 = 1;
			int nNextLv2 = 1;

			if (cCharaData != null)
			{
				nNextLv1 = cCharaData.GetLevelUpExp(cCharaUsrDat.m_nLevel);
				// The exp total at the start of this level, so the gauge shows progress within the
				// level only.
				nNextLv2 = cCharaData.GetLevelUpExp(cCharaUsrDat.m_nLevel - 1);		//取得されているEXPから現状の必要EXPに合わせる為
			}

			// Example: a threshold of 300 for the previous level, 500 for this level and 420 exp
			// gives (420-300)/200 = 0.6.
			m_NextExpGauge.fillAmount = (float)(cCharaUsrDat.m_nExp - nNextLv2) / (float)(nNextLv1 - nNextLv2);

			//パワーアップのステータスを表示
			for (int i = 0; i < (int)ECHARACHANGE_CHARASATATE.MAX; ++i)
			{
				bool bFlag = false;

				switch ((ECHARACHANGE_CHARASATATE)i)
				{
					case ECHARACHANGE_CHARASATATE.eCHARA_HP:
						m_cPlusVal[i].text = "+" + cCharaUsrDat.m_cCharaUsrData.m_nPowerUpLife.ToString();
						bFlag = cCharaUsrDat.m_cCharaUsrData.m_nPowerUpLife > 0;
						break;
					case ECHARACHANGE_CHARASATATE.eCHARA_ATK:
						m_cPlusVal[i].text = "+" + cCharaUsrDat.m_cCharaUsrData.m_nPowerUpAttack.ToString();
						bFlag = cCharaUsrDat.m_cCharaUsrData.m_nPowerUpAttack > 0;
						break;
					case ECHARACHANGE_CHARASATATE.eCHARA_DEF:
						m_cPlusVal[i].text = "+" + cCharaUsrDat.m_cCharaUsrData.m_nPowerUpDefense.ToString();
						bFlag = cCharaUsrDat.m_cCharaUsrData.m_nPowerUpDefense > 0;
						break;
					case ECHARACHANGE_CHARASATATE.eCHARA_CRT:
						m_cPlusVal[i].text = "+" + cCharaUsrDat.m_cCharaUsrData.m_nPowerUpCritical.ToString();
						bFlag = cCharaUsrDat.m_cCharaUsrData.m_nPowerUpCritical > 0;
						break;
					case ECHARACHANGE_CHARASATATE.eCHARA_SATK:
						m_cPlusVal[i].text = "+" + cCharaUsrDat.m_cCharaUsrData.m_nPowerUpSkill.ToString();
						bFlag = cCharaUsrDat.m_cCharaUsrData.m_nPowerUpSkill > 0;
						break;
					default:
						break;
				}

				m_cPlusSpr[i].enabled = bFlag;
				m_cPlusVal[i].enabled = bFlag;
			}
		}
	}

	/// <summary>
	/// Unlike ResetCharaData, this matches characters to records by player ID rather than index.
	/// The first match takes the combat stats, and characters with no matching record are ignored.
	/// </summary>
	private void UpdateListParam()
	{
		List<CharacterUsrd> listChara = GameParam.GetCharacterList();

		//データを入力
		for (int i = 0; i < listChara.Count; ++i)
		{
			CharaEntity cCharaUsrDat = GameParamUtil.GetCharaEntity(listChara[i]);

			for (int j = 0; j < m_listButton.Count && j < m_nCharaCount; ++j)
			{
				CharaList cCharaList = m_listButton[j].m_cCharaList;

				if (cCharaUsrDat.m_cCharaParam.GetPlayerID() != cCharaList.m_nPlayerID)
				{
					continue;
				}

				cCharaList.m_nAttack = cCharaUsrDat.m_nAttack;
				cCharaList.m_nDefense = cCharaUsrDat.m_nDefense;
				cCharaList.m_nLife = cCharaUsrDat.m_nLife;
				cCharaList.m_nCritical = cCharaUsrDat.m_nCritical;
				cCharaList.m_nCharge = cCharaUsrDat.m_nSkill;
				break;
			}
		}
	}

	private void UpdateListView()
	{
		for (int i = 0; i < m_listButton.Count; ++i)
		{
			UIStatusButton cStatusList = m_listButton[i];
			CharaList cCharaUsrDat = m_listButton[i].m_cCharaList;

			//アクティブ
			cStatusList.m_Button.SetActive(i < m_nCharaCount);
			if (i >= m_nCharaCount)
			{
				continue;
			}

			//leveltext
			cStatusList.m_Level.text = GameText.GetInstance().GetText(EGAMETEXT.LV) + cCharaUsrDat.m_nLevel.ToString();
		}
	}

	private void SetCharaSkill(int nSelect)
	{
		// Gives the skill-detail UI the entity of the button at m_nSelect before OnClick_Misc
		// switches to that UI; SetCharaWeapon does the same for the weapon UI.
		UIListData cUISkillDetail = UISceneManager.GetUIData(EUI_TYPE.eUISKILLDETAIL);

		if (cUISkillDetail != null)
		{
			UISkillDetail UISkill = cUISkillDetail.m_cUI as UISkillDetail;

			if (UISkill != null)
			{
				UISkill.SetCharaData(m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData);
			}
		}
	}

	private void SetCharaWeapon(int nSelect)
	{
		UIListData cUIWeaponDetail = UISceneManager.GetUIData(EUI_TYPE.eUIWEAPONDETAIL);

		if (cUIWeaponDetail != null)
		{
			UIWeaponDetail UIWeapon = cUIWeaponDetail.m_cUI as UIWeaponDetail;

			if (UIWeapon != null)
			{
				UIWeapon.SetCharaData(m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData);
			}
		}
	}

	/// <summary>
	/// キャラクター歴史パネルを開く
	/// </summary>
	/// <param name="nSelectChara">セレクトキャラクターID</param>
	private void OpenCharaHistory(int nSelectChara)
	{
		// Fills the detail panel with profile, name, rarity and model before the open animation,
		// then locks clicks until Update sees the panel close.
		if (m_cCharaDetile != null)
		{
			m_cCharaDetile.SetLabelMessage(CharaData.GetProfileText(m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData.m_cCharaParam));
			m_cCharaDetile.SetLabelName(m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData.m_cCharaParam.Name);

			//Rare表示
			m_cCharaDetile.SetRare(m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData.m_cCharaParam.Rare);

			//キャラクターを登録する
			m_cCharaDetile.SetPlayerChara(m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData.m_cCharaParam.ID);

			//アニメーション表示
			m_cCharaDetile.Anime_Open();

			SetLockClick(true);

			m_eThisState = ECHARACHANGE_SATATE.eCHARA_DETILE;
		}
	}

	public override void OnClick_Category(GameObject obj, int nSelect)
	{
		// Only category index 6 is handled: it deactivates this object and clears the pause-menu
		// and sushi-stall flags.
		if (nSelect == 6)
		{
			base.gameObject.SetActive(false);
			GameParam.SetPauseMenuFlag(false);
			GameParam.SetSushiStallFlag(false);

			SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01, null, false, 0f);
		}
	}

	public override void OnClick_Select(GameObject obj, int nSelect)
	{
		// Choosing the current button does nothing, not even the sound.
		if (m_nSelect == nSelect)
		{
			return;
		}

		//ボタンを押したときに処理をしている
		m_nSelect = nSelect;

		UpdateDetailView();

		m_objCursol.transform.position = m_listButton[m_nSelect].m_Button.transform.position;

		base.OnClick_Select(obj, nSelect);

		SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0f);

		//▼ボタン状態更新
		UpdateButton();
	}

	public override void OnClick_OK(GameObject obj)
	{
		//--------------------
		//確認ダイアログ→決定処理呼び出し

		UIManager manager = MonoBehaviourSingleton<UIManager>.Instance;
		if (manager == null)
		{
			return;
		}

		GameText cText = GameText.GetInstance();

		// 置き換えメッセージ生成
		string strMessage = cText.GetText(EGAMETEXT.STATUS_CHARA_CHANGE);
		// The "<name>" placeholder in the game text is replaced by the selected character's name.
		strMessage = strMessage.Replace("<name>", m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData.m_cCharaParam.Name);

		UIDialogShow2(
		EGAMETEXT.DIALOG_CONFIRM_TITLE,
		strMessage,
		EGAMETEXT.YES, EGAMETEXT.NO,
		ConnectServerDialogCallback);
		
		// Clicks stay locked while the dialog is open. ConnectServerDialogCallback releases the
		// lock on "No", and DesideCharaDialogCallback releases it when the server replies.
		SetLockClick(true);

		//--------------------

		base.OnClick_OK(obj);

		SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0f);
	}

	public override void OnClick_Misc(GameObject obj)
	{
		if (obj.name.Contains("Skill"))
		{
			//キャラのスキル情報を表示する
			SetCharaSkill(m_nSelect);

			UISceneManager manager = MonoBehaviourSingleton<UISceneManager>.Instance;
			if (manager != null)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0f);

				UISceneManager.UIChange(EUI_TYPE.eUISKILLDETAIL, true);
			}
		}
		else if (obj.name.Contains("Weapon"))
		{
			//キャラのウェポン情報を表示する
			SetCharaWeapon(m_nSelect);

			UISceneManager manager = MonoBehaviourSingleton<UISceneManager>.Instance;
			if (manager != null)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0f);

				UISceneManager.UIChange(EUI_TYPE.eUIWEAPONDETAIL, true);
			}
		}
		else if (obj.name.Contains("ButtonHistory"))
		{
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02, null, false, 0f);

			//キャラの歴史を表示する
			OpenCharaHistory(m_nSelect);
		}
	}

	/// <summary>
	/// Yes sends the change request with the selected character's user ID and also locks the top
	/// menu until the reply.
	/// </summary>
	void ConnectServerDialogCallback(bool bRet)
	{
		if (bRet)
		{
			//APIRequest要求
			APIManager.GetInstance().ChangeCharacter(DesideCharaDialogCallback,
				m_listButton[m_nSelect].m_cCharaList.m_cCharaUsrData.m_cCharaUsrd.ID);

			UISceneManager.ClickLockMenuTop(true);

			SetLockClick(true);
		}
		else
		{
			SetLockClick(false);
		}
	}

	/// <summary>
	/// Unlocks clicks whatever the result.
	/// </summary>
	void HistoryCallBack(bool bRet)
	{
		if (bRet)
		{

		}
		
		SetLockClick(false);
	}

	void DesideCharaDialogCallback(APIResult ret)
	{
		// On failure m_nDecide does not change.
		if (ret.m_eClientResult == EAPI_CL_RESULT.eOK)
		{
			SetLockClick(false);

			// PartyIndex 更新
			ChangeChara(m_nSelect);
			UISceneManager.ClickLockMenuTop(false);
		}
		else
		{
			// 通信エラー
			SetLockClick(false);
			UISceneManager.ClickLockMenuTop(false);
		}

		//▼ボタン状態更新
		UpdateButton();
	}

	/// <summary>
	/// The check mark follows the confirmed index.
	/// </summary>
	private void ChangeChara(int nSelect)
	{
		m_objCheck.transform.position = m_listButton[nSelect].m_Button.transform.position;
		m_nDecide = nSelect;
	}

	//===========================================================================
	// ボタン制御
	//===========================================================================
	protected void UpdateButton()
	{
		//現在表示しているキャラがデッキに装備されていない場合は決定ボタンを表示する
		if (m_nSelect != m_nDecide)
		{
			SetButtonDecideEnable(true);
		}
		else
		{
			SetButtonDecideEnable(false);
		}
	}

	//===========================================================================
	/// <summary>
	/// ボタンの設定
	/// </summary>
	//===========================================================================
	protected void SetButtonDecideEnable(bool bTrue)
	{
		if (m_cButtonDecide != null)
		{
			m_cButtonDecide.isEnabled = bTrue;

			if (m_cLabelDecide != null)
			{
				if (bTrue)
				{
					m_cLabelDecide.color = m_cButtonDecide.defaultColor;
				}
				else
				{
					m_cLabelDecide.color = m_cButtonDecide.disabledColor;
				}
			}
		}
	}
}
