using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武器詳細画面.
/// Shows the character's weapon with its values plus the equipped weapon balls, the five equip
/// slots and the three weapon skills with how far their open conditions are met. Select opens the
/// weapon ball equip screen, "Sell" and "Strength" buttons the sell and upgrade screens.
/// </summary>
public class UIWeaponDetail : UIPartsBase
{
	private const int WEAPON_SKILL_NUM = 3;		// 武器スキル数

	[SerializeField]
	private UILabel m_cWeaponText;			// 武器名
	[SerializeField]
	private UILabel m_cPowerText;			// 攻撃力
	[SerializeField]
	private UILabel m_cWeightText;			// 重さ
	[SerializeField]
	private UILabel m_cAttrValText;			// 属性値
	[SerializeField]
	private List<UILabel> m_lcSkillText = new List<UILabel>();		// 武器スキル "開放条件 ⇒ 効果"
	[SerializeField]
	private List<UILabel> m_lcSkillRateText = new List<UILabel>();	// 開放条件の達成度 "現在/目標"
	[SerializeField]
	private List<Transform> m_lcWeaponSlot = new List<Transform>();	// 装備枠
	[SerializeField]
	private Color m_cActiveColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	[SerializeField]
	private Color m_cDeActiveColor = new Color(0.3372549f, 0.3372549f, 0.3372549f, 1.0f);

	private CharaEntity m_cCharaData;
	private List<UIWeaponStore> m_lcSlotView = new List<UIWeaponStore>();

	private void Start()
	{
		UISceneManager.AddUI( this, EUI_TYPE.eUIWEAPONDETAIL );
		m_eState = STATE.Close;
	}

	public override void UIStart()
	{
		UISceneManager.UITitleChange( EGAMETEXT.STATUS_WEAPONBALL_TOP );
		if( GetState() != STATE.Open )
		{
			ChangeState( STATE.Open );
		}

		InitWeapon();
		InitSlot();
		InitSkill();

		OccurEventUtility.CheckStartEventWeaponTop();
	}

	public override void UIClose()
	{
		if( GetState() != STATE.Close )
		{
			ChangeState( STATE.Close );
		}
	}

	public void SetCharaData( CharaEntity cCharaData )
	{
		m_cCharaData = cCharaData;
	}

	/// <summary>
	/// 武器の値. The weapon's own values from the master plus what the equipped balls add, by the
	/// rule the weapon growth uses: attack and weight always, attribute power only for a ball with
	/// an element.
	/// </summary>
	private void InitWeapon()
	{
		WeaponData cWData = GameParamUtil.GetWeaponDataDefault( m_cCharaData );
		int nPower = cWData.GetAttack();
		int nWeight = cWData.GetWeight();
		int nAttr = cWData.GetAttributes();
		for( int i = 0; i < LimitDefine.EQUIP_WEAPON_BALL_SET_MAX; i++ )
		{
			WeaponBallEntity cBall = m_cCharaData.m_cWeaponSet.GetWeaponBall( i );
			if( CharaEntityWeaponSet.IsWeaponBallEntityEmpty( cBall ) )
			{
				continue;
			}
			nPower += cBall.m_cWeaponBallUsrd.attack;
			nWeight += cBall.m_cWeaponBallUsrd.weight;
			if( cBall.m_cWeaponBallUsrd.attr > 0 )
			{
				nAttr += cBall.m_cWeaponBallUsrd.attrPower;
			}
		}

		m_cWeaponText.text = GameParamUtil.GetWeaponName( m_cCharaData );
		m_cPowerText.text = nPower.ToString();
		m_cWeightText.text = nWeight.ToString();
		m_cAttrValText.text = nAttr.ToString();
	}

	/// <summary>
	/// 装備枠. One view per wired slot; an empty slot hides its ball.
	/// </summary>
	private void InitSlot()
	{
		if( m_lcSlotView.Count == 0 )
		{
			for( int i = 0; i < m_lcWeaponSlot.Count; i++ )
			{
				UIWeaponStore cView = new UIWeaponStore();
				cView.CreateObject( m_lcWeaponSlot[i] );
				m_lcSlotView.Add( cView );
			}
		}

		for( int i = 0; i < m_lcSlotView.Count; i++ )
		{
			UIWeaponStore cView = m_lcSlotView[i];
			WeaponBallEntity cBall = m_cCharaData.m_cWeaponSet.GetWeaponBall( i );
			if( CharaEntityWeaponSet.IsWeaponBallEntityEmpty( cBall ) )
			{
				cView.SetSkillItemEnable( false );
				cView.m_cMixIcon.enabled = false;
				continue;
			}

			WeaponBallUsrd cUsrd = cBall.m_cWeaponBallUsrd;
			int nValue = cUsrd.attrPower;
			if( cBall.m_nIconID == WeaponBallIcon.ATTACK )
			{
				nValue = cUsrd.attack;
			}
			else if( cBall.m_nIconID == WeaponBallIcon.WEIGHT )
			{
				nValue = cUsrd.weight;
			}

			cView.SetSkillItemEnable( true );
			cView.m_cWeaponItem.spriteName = "ui_status_weapon_icon_" + cBall.m_nIconID.ToString("00");
			cView.m_cValTextLeft.text = nValue.ToString();
			cView.m_cValTextRight.enabled = false;
			cView.m_cValTextSyn.text = cUsrd.mixCount.ToString();
			cView.m_cMixMaxCount.text = cUsrd.mixLimit.ToString();
			cView.m_cMixIcon.enabled = ( cUsrd.mixCount > 0 );
		}
	}

	/// <summary>
	/// 武器スキル. Each skill's text and condition rate, in the active color once it is open.
	/// </summary>
	private void InitSkill()
	{
		CharaEntityWeaponSet cSet = m_cCharaData.m_cWeaponSet;
		for( int i = 0; i < WEAPON_SKILL_NUM; i++ )
		{
			bool bOpen = cSet.IsSkillOpen( i );
			if( i < m_lcSkillText.Count )
			{
				m_lcSkillText[i].text = cSet.GetSkillOpenText( i ) + " ⇒ " + cSet.GetSkillGrowText( i );
				m_lcSkillText[i].color = bOpen ? m_cActiveColor : m_cDeActiveColor;
			}
			if( i < m_lcSkillRateText.Count )
			{
				int[] nRate = cSet.GetSkillOpenRate( i );
				m_lcSkillRateText[i].text = nRate[0].ToString() + "/" + nRate[1].ToString();
			}
		}
	}

	/// <summary>
	/// 装備画面へ. The equip screen works on the character's UI weapon set.
	/// </summary>
	public override void OnClick_Select( GameObject obj, int nSelect )
	{
		UIListData uilistdata = UISceneManager.GetUIData( EUI_TYPE.eUIWEAPONEQUIP );
		if( uilistdata != null )
		{
			UIWeaponEquip cEquipUI = uilistdata.m_cUI as UIWeaponEquip;
			if( cEquipUI != null )
			{
				cEquipUI.SetCharaData( m_cCharaData );
			}
		}

		UISceneManager.UIChange( EUI_TYPE.eUIWEAPONEQUIP, true );
		SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02, null, false, 0f );
	}

	public override void OnClick_Cancel( GameObject obj )
	{
		UISceneManager.UIChange( EUI_TYPE.eUICHARASELECT, true );
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01, null, false, 0f );
	}

	public override void OnClick_Misc( GameObject obj )
	{
		if( obj.name.Contains( "Sell" ) )
		{
			UIListData uilistdata = UISceneManager.GetUIData( EUI_TYPE.eUIWEAPONSELL );
			if( uilistdata != null )
			{
				UIWeaponSell cSellUI = uilistdata.m_cUI as UIWeaponSell;
				if( cSellUI != null )
				{
					cSellUI.SetCharaData( m_cCharaData );
				}
			}
			UISceneManager.UIChange( EUI_TYPE.eUIWEAPONSELL, true );
			SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01, null, false, 0f );
		}
		else if( obj.name.Contains( "Strength" ) )
		{
			UISceneManager.UIChange( EUI_TYPE.eUIWEAPONUPGRADE, true );
			SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01, null, false, 0f );
		}
	}
}
