/*
 * Finds the sprite and label components of one entry button in the skill upgrade list by child
 * name under the given transform and keeps them in fields. SetSkillItemEnable then shows or hides
 * the entry's skill display parts together. A child that is not found leaves its field at its
 * initial value.
 */
using UnityEngine;

// スキル強化画面入手可能リスト用ボタン格納クラス
public class  UISkillUpgradeStore {
	public GameObject	m_cObject = null;

	public UISprite		m_cSkillItem = null;			// アタック値表示域
	public UISprite		m_cSkillItemBG = null;			// スキルアタック値BG
	public UISprite		m_cSushiIcon = null;			// 握り寿司アイコン
	public UISprite		m_cCheck = null;				// 取得済み表示

	public UILabel[]	m_cAtrLabel = new UILabel[ 2 ];		// 防御力・攻撃力表示域
	public UISprite[]	m_cCAtrIcon = new UISprite[ 2 ];	// 属性合成アイコン

	public UISprite		m_cCUnSelect	= null;			// 未選択アイコン
	public UISprite		m_cSelectIcon	= null;			// カーソルアイコン
	public UISprite		m_cFixSelectIcon	= null;		// 固定選択アイコン

	public UISprite		m_cMixIcon		= null;			// 属性合成アイコン

	// 各要素設定
	public UISkillUpgradeStore( Transform objButton ) {
		// アタック値表示域
		Transform obj = objButton.FindChild( "Sprite_SkillIcon" );
		// FindChild matches the name against the button's direct children only, so a part nested
		// deeper is not found and its field stays null.
		if( obj != null ) {
			m_cSkillItem = obj.GetComponent< UISprite >();
		}

		// 握り寿司アイコン
		obj = objButton.FindChild( "Sprite_SushiIcon" );
		if( obj != null ) {
			m_cSushiIcon = obj.GetComponent< UISprite >();
		}

		// スキルアタック値BG
		obj = objButton.FindChild( "Sprite_SkillBG" );
		if( obj != null ) {
			m_cSkillItemBG = obj.GetComponent< UISprite >();
		}

		// 取得済み表示
		obj = objButton.FindChild( "Sprite_CheckIcon" );
		if( obj != null ) {
			m_cCheck = obj.GetComponent< UISprite >();
		}

		// 防御力表示域
		obj = objButton.FindChild( "Label_Defense" );
		// Slot 0 of the label array holds the defence value and slot 1 the attack value, and
		// SetSkillItemEnable relies on that layout.
		if( obj != null ) {
			m_cAtrLabel[ 0 ] = new UILabel();
			m_cAtrLabel[ 0 ] = obj.GetComponent< UILabel >();
		}

		// 攻撃力表示域
		obj = objButton.FindChild( "Label_Attack" );
		if( obj != null ) {
			m_cAtrLabel[ 1 ] = new UILabel();
			m_cAtrLabel[ 1 ] = obj.GetComponent< UILabel >();
		}

		// 未選択アイコン
		obj = objButton.FindChild( "Sprite_UnSelect" );
		if( obj != null ) {
			m_cCUnSelect = obj.GetComponent< UISprite >();
		}

		// カーソルアイコン
		obj = objButton.FindChild( "Cursol" );
		if( obj != null ) {
			m_cSelectIcon = obj.GetComponent< UISprite >();
		}

		// 固定カーソルアイコン
		obj = objButton.FindChild( "Sprite_FixCursol" );
		if( obj != null ) {
			m_cFixSelectIcon = obj.GetComponent< UISprite >();
		}
			
		// 属性合成アイコン
		obj = objButton.FindChild( "Sprite_MixIcon" );
		if( obj != null ) {
			m_cMixIcon = obj.GetComponent< UISprite >();
		}


		// 属性合成アイコン
		for( int i = 0; i < 2; i++ ) {
			// The two-digit format gives the names Sprite_Skill_Icon_00 for i = 0 and
			// Sprite_Skill_Icon_01 for i = 1.
			string cName = "Sprite_Skill_Icon_" + i.ToString("00");
			obj = objButton.FindChild( cName );
			if( obj != null ) {
				m_cCAtrIcon[ i ] = new UISprite();
				m_cCAtrIcon[ i ] = obj.GetComponent< UISprite >();
			}
		}
	}


	// スキルアタックボタンの有効、無効を設定
	public void SetSkillItemEnable( bool bEnable ) {							// TRUE:有効, FALSE:無効
		// Only the skill value, its background, the sushi icon, both stat labels and both
		// attribute icons are switched. The check, cursor, fixed cursor, unselected and mix icons
		// keep whatever state they already had.
		m_cSkillItem.enabled = bEnable;											// アタック表示スプライト
		m_cSkillItemBG.enabled = bEnable;										// 背景スプライト
		m_cSushiIcon.enabled = bEnable;											// 握り寿司アイコン

		m_cAtrLabel[ 0 ].enabled = bEnable;										// 防御力表示ラベル
		m_cAtrLabel[ 1 ].enabled = bEnable;										// 攻撃力表示ラベル

		m_cCAtrIcon[ 0 ].enabled = bEnable;										// 属性合成部分
		m_cCAtrIcon[ 1 ].enabled = bEnable;

	}


}
