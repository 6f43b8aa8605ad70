/*
 * Keeps a registry of UI parts and switches between them. Each part adds itself with AddUI under
 * an EUI_TYPE, and lookups scan the list for a matching entry. UIChange closes the current main
 * UI, wakes the requested one, optionally opens the black fade and raises a change flag. Update
 * then waits until the fade, or else the previous UI, stops animating; it starts the new UI,
 * closes the fade and parks the old UI off screen. UITopChange swaps the top bar separately.
 * UITitleChange caches the eUITOP part to set its title.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*==========================================================================================

	UI 描画、操作管理

 =========================================================================================*/
public class UIListData
{
	/// <summary>
	/// Set by AddUI, which also stamps the part with its EUI_TYPE.
	/// </summary>
	public UIPartsBase m_cUI; // base ui

	/// <summary>
	/// Read from the part on every access, so lookups see the type the part currently holds.
	/// </summary>
	public EUI_TYPE m_eType { get { return m_cUI.GetUISceneType(); } } // getter
}

public class UISceneManager : MonoBehaviourSingleton<UISceneManager>
{
	/*==========================================================================================

		状態

	 =========================================================================================*/
	public enum EUISTATE_TYPE
	{
		eUILOADING,				// 読み込み中
		eUICOMM,				// 共通コマンド出来ます
		eUIACTIVE,				// アクティブ
		eUIDEACTIVE,			// 非アクティブ
		eUICLOSE,				// アニメーションクローズ
		eUISTART,				// アニメーションオープン
		eUIEND,					// アニメーション終了
	};

	/// <summary>
	/// Update calls UIFade only while this is eUICLOSE. UIClose moves it to eUISTART, or to
	/// eUIDEACTIVE when no UI is active.
	/// </summary>
	EUISTATE_TYPE m_eUIState;	// 状態

	/*==========================================================================================

		変数（メンバ管理）

	 =========================================================================================*/
	// 変数
	List<UIListData> m_acUIList = new List<UIListData>( 51 ); // 登録基本UIリスト

	// メンバ
	EUI_TYPE m_eActiveTopUI = EUI_TYPE.eUITOPWORLD;		// メニューの種類を判別（TOP用）
	/// <summary>
	/// Filled lazily by UITitleChange or UIGalaxyChange from the eUITOP registration.
	/// </summary>
	UITop m_UITop;										// 上部タイトル

	EUI_TYPE m_eActiveUI = EUI_TYPE.eUINONE;		// 有効なインターフェース（最初は何もない）
	/// <summary>
	/// UIChange copies the active type here before replacing it, so Update knows which part to
	/// park.
	/// </summary>
	EUI_TYPE m_ePreActiveUI = EUI_TYPE.eUINONE;		// 前回のUIタグ
	/// <summary>
	/// Raised by UIChange and lowered by Update once the animation it waits on has finished.
	/// </summary>
	bool m_bChang;									// 変更フラグ

	/// <summary>
	/// Chooses what Update waits on: the fade UI when true, otherwise the previous main UI.
	/// </summary>
	bool m_bFadeAnimating = false;					// カメラのフェード中か？（UIフェードに同調）
	/// <summary>
	/// Set by AddUI for eUIBLACK_OUT and cleared by RemoveUIData for that type.
	/// </summary>
	UIListData m_cFadeUI;							// フェード用UI

	/// <summary>
	/// Only stored and returned. The field defaults to true, but the getter reports false when
	/// there is no instance.
	/// </summary>
	bool m_bBossPlanetEnable = true;				// ボス惑星の行き来フラグ

	/*==========================================================================================

		初期化

	 =========================================================================================*/
	public static void Init() // UISceneManager
	{
		Instance.m_eUIState = EUISTATE_TYPE.eUIDEACTIVE;
	}

	public static void AddUI(UIPartsBase cUI, EUI_TYPE eUIType)
	{
		// A null part or a missing instance is ignored. Duplicates are not checked: a second part
		// of the same type is appended, and GetUIData returns the first. A later eUIBLACK_OUT part
		// replaces the fade reference.
		if ( null != Instance && null != cUI ) // インスタンスchk
		{
			UIListData cUIList = new UIListData();
			cUIList.m_cUI = cUI;
			cUIList.m_cUI.SetUISceneType(eUIType);
			Instance.m_acUIList.Add(cUIList);

			// フェード用UIを保持しておく
			if (eUIType == EUI_TYPE.eUIBLACK_OUT)
			{
				Instance.m_cFadeUI = cUIList;
			}
		}
	}

	public static UIPartsBase.STATE GetUIState( EUI_TYPE eUIType )
	{
		if ( null != Instance) // インスタンスchk
		{
			for (var i = 0; i < Instance.m_acUIList.Count; ++i)
			{
				if ( Instance.m_acUIList[i].m_eType == eUIType )
				{
					return Instance.m_acUIList[i].m_cUI.GetState();
				}
			}
		}

		// Returned when the type is not registered.
		return UIPartsBase.STATE.NON;
	}

	// UIが実行中か
	public static bool GetUIExec( EUI_TYPE eUIType )
	{
		if ( null != Instance) // インスタンスchk
		{
			for (var i = 0; i < Instance.m_acUIList.Count; ++i)
			{
				if ( Instance.m_acUIList[i].m_eType == eUIType )
				{
					return Instance.m_acUIList[i].m_cUI.IsExec();
				}
			}
		}

		return false;
	}

	public void Update()
	{
		// フェードが必要のもの
		if( m_eUIState == EUISTATE_TYPE.eUICLOSE)
		{
			UIFade();
		}

		if( m_bChang )
		{
			var cTempList = GetUIData( m_ePreActiveUI );

			bool isAnimating = false;

			// During a black fade, the fade UI's animation gates the switch; otherwise the
			// previous UI's close animation does. With neither, the switch happens on the next
			// Update.
			if( m_bFadeAnimating && m_cFadeUI != null )
			{
				isAnimating = m_cFadeUI.m_cUI.IsAnimationPlaying();
			}
			else if ( null != cTempList ) // null chk
			{
				isAnimating = cTempList.m_cUI.IsAnimationPlaying();
			}

			if ( !isAnimating )
			{
				m_bChang = false;

				// 今回UIのスタート
				var cActiveList = GetUIData( m_eActiveUI );
				if( null != cActiveList ) // null chk
				{
					// The new UI starts only after the wait, so its opening follows the finished
					// fade or close.
					cActiveList.m_cUI.UIStart();
				}

				// フェード終了
				if (m_bFadeAnimating && m_cFadeUI != null)
				{
					m_bFadeAnimating = false;

					// Returns the fade UI to Close, ending the fade that UIChange opened.
					m_cFadeUI.m_cUI.ChangeState(UIPartsBase.STATE.Close);
				}

				// 前回UIのクローズ
				if ( null != cTempList ) // null chk
				{
					// The previous UI is moved off screen and its panel and sprites disabled only
					// if it has reached Close; otherwise it is left as it is.
					if (cTempList.m_cUI.GetState() == UIPartsBase.STATE.Close)
					{
						// 画面外へ移動して非表示にする
						cTempList.m_cUI.MoveToOutOfScreen();
						cTempList.m_cUI.SetEnablePanelAndSprite(false);
					}
				}
			}
		}
	}

	public static void UITitleChange(EGAMETEXT nGameTextID)
	{
		// The int overload casts to EGAMETEXT and this one resolves the text, so all three
		// overloads end in the string overload.
		UITitleChange( GameText.EasyGetText( nGameTextID ) );
	}
	public static void UITitleChange(int nGameTextID)
	{
		UITitleChange( (EGAMETEXT)nGameTextID );
	}
	public static void UITitleChange(string strText)
	{
		if( null != Instance ) 
		{

			// On a miss the cache stays null, so the lookup is retried on the next call.
			if( null == Instance.m_UITop ) // 上部タイトルの取得
			{
				UIListData cList;
				cList = GetUIData( EUI_TYPE.eUITOP );

				Instance.m_UITop = ( null != cList ) ? cList.m_cUI as UITop : null;

				// 取得できなければ何もしない
				if( null == Instance.m_UITop )
				{
					return;
				}
			}

			Instance.m_UITop.SetTitleText( strText );
		}
	}

	public static void UIGalaxyChange(EGAMETEXT nGameTextID)
	{
		if( null != Instance ) // インスタンスchk
		{
			if( null == Instance.m_UITop ) // 上部
			{
				UIListData cList;
				cList = GetUIData( EUI_TYPE.eUITOP );
				Instance.m_UITop = ( null != cList ) ? (UITop) cList.m_cUI : null;
			}

			GameText cText = GameText.GetInstance();
			// Nothing is set if either GameText or the top bar is unavailable.
			if( null != cText && null != Instance.m_UITop )
			{
				string strText = cText.GetText( nGameTextID );
				Instance.m_UITop.SetTitleText( strText );
			}
		}
	}

	// TOP画面変更
	public static void UITopChange(EUI_TYPE eUIType, bool bCrossFade = false)
	{
		// インスタンスchk、同じUITagの命令は採用しない
		if( null != Instance &&
			Instance.m_eActiveTopUI != eUIType )
		{
			// Placeholders with no m_cUI; a type that is not registered is skipped below.
			UIListData cNowList = new UIListData();		// current
			UIListData cReqList = new UIListData();		// request

			// One pass finds both the current and the requested top part. With duplicate types the
			// last match wins here, unlike GetUIData.
			for( var i = 0; i < Instance.m_acUIList.Count; ++i )
			{
				if ( Instance.m_acUIList[i].m_eType == Instance.m_eActiveTopUI )
				{
					cNowList = Instance.m_acUIList[i];
				}

				if ( Instance.m_acUIList[i].m_eType == eUIType )
				{
					cReqList = Instance.m_acUIList[i];
				}
			}

			// 有効なUIを更新
			if( EUI_TYPE.eUINONE != Instance.m_eActiveTopUI && null != cNowList.m_cUI )
			{
				cNowList.m_cUI.UIClose();
			}

			if( null != cReqList.m_cUI )
			{
				cReqList.m_cUI.UIStart();
			}

			// Recorded even when the requested type is not registered, so a repeat request for
			// that type is then ignored.
			Instance.m_eActiveTopUI = eUIType;
		}
	}

	/*==========================================================================================

		UI 変更

	 =========================================================================================*/
	public static void UIChange(EUI_TYPE eUIType, bool bBlackFade = true)
	{
		// A request for the type already active is ignored, including eUINONE while nothing is
		// active.
		if( null != Instance && // null chk
			Instance.m_eActiveUI != eUIType ) // 同じUIへの変更は受け付けない
		{
			// 有効なscreen
			Instance.m_ePreActiveUI = Instance.m_eActiveUI; // 前回のUI
			Instance.m_eActiveUI = eUIType; // 次のUI

			// 前回のUIを終了させる
			var cTempList = GetUIData( Instance.m_ePreActiveUI );
			if( null != cTempList && // null chk
				null != cTempList.m_cUI ) // 有効
			{
				cTempList.m_cUI.UIClose();
			}

			// 次のUIを起こす
			var cNextList = GetUIData( Instance.m_eActiveUI );
			if( null != cNextList && // null chk
				null != cNextList.m_cUI ) // 有効
			{
				// The next UI is only woken here; Update calls UIStart on it after the wait.
				cNextList.m_cUI.RequestAwake();
			}

			// If bBlackFade is true but no fade UI is registered, Update falls back to waiting on
			// the previous UI.
			Instance.m_bFadeAnimating = bBlackFade;

			// blackfade
			if (bBlackFade && Instance.m_cFadeUI != null)
			{
				Instance.m_cFadeUI.m_cUI.ChangeState(UIPartsBase.STATE.Open);
			}

			Instance.m_bChang = true;
		}
	}

	void UIFade()
	{
		if (Instance != null &&
			Instance.m_eActiveUI != m_ePreActiveUI )
		{
			// eUICLOSE closes the previous UI and eUISTART starts the active one. Nothing happens
			// when both types are the same.
			switch( Instance.m_eUIState )
			{
				case EUISTATE_TYPE.eUICLOSE:	// 前回UIのclose処理
				UIClose();
				break;

				case EUISTATE_TYPE.eUISTART:	// 今回UIのStart処理
				UIStart();
				break;
			}
		}
	}

	void UIStart()
	{
		if( Instance != null && Instance != null) // インスタンスchk
		{
			var cList = GetUIData( Instance.m_eActiveUI );

			if( !cList.m_cUI.IsAnimationPlaying() )
			{
				cList.m_cUI.UIStart();
			}
		}
	}

	void UIClose()
	{
		if( Instance != null ) // インスタンスchk
		{
			var cList = GetUIData( Instance.m_ePreActiveUI );

			// The previous UI is closed, and the state advanced, only once it has stopped
			// animating.
			if( !cList.m_cUI.IsAnimationPlaying() )
			{
				cList.m_cUI.UIClose();

				// 有効チェック
				if( EUI_TYPE.eUINONE != Instance.m_eActiveUI )
				{
					Instance.m_eUIState = EUISTATE_TYPE.eUISTART;
				}
				else
				{
					Instance.m_eUIState = EUISTATE_TYPE.eUIDEACTIVE;
				}
			}
		}
	}

	/*==========================================================================================

		メニューボタン抑制

	 =========================================================================================*/
	public static void ClickLockMenuTop( bool bLock )
	{
		if( null != Instance ) // インスタンスchk
		{
			// Affects only the part registered as eUIMENUTOP.
			UIPartsBase cUI = GetUIBase( EUI_TYPE.eUIMENUTOP );

			if( null != cUI )
			{
				cUI.SetLockClick( bLock );
			}
		}
	}

	/*==========================================================================================

		年齢区分（の直リクエスト）

	 =========================================================================================*/
	public static void SetAgeType( EBOTTON_AGETYPE eType )
	{
		var cList = GetUIData( EUI_TYPE.eUISHOP_PAID_POINT );

		if( null != cList )
		{
			// Cast directly, so the part registered as eUISHOP_PAID_POINT must be a
			// UIShopBuyCoral.
			var cUI = ((UIShopBuyCoral) cList.m_cUI);

			cUI.SetAgeType( eType );
		}
	}


	/*==========================================================================================

		UIListを取得

	 =========================================================================================*/
	public static UIListData GetUIData( EUI_TYPE eType ) // メソッド
	{
		if( null != Instance ) // インスタンスchk
		{
			for( var i = 0; i < Instance.m_acUIList.Count; ++i )
			{
				if ( Instance.m_acUIList[i].m_eType == eType ) // property
				{
					return Instance.m_acUIList[i];
				}
			}
		}

		return null;
	}

	/*==========================================================================================

		UIBaseを取得

	 =========================================================================================*/
	public static UIPartsBase GetUIBase( EUI_TYPE eType ) // メソッド
	{
		if( null != Instance ) // インスタンスchk
		{
			for( var i = 0; i < Instance.m_acUIList.Count; ++i )
			{
				if ( Instance.m_acUIList[i].m_eType == eType )
				{
					return Instance.m_acUIList[i].m_cUI; // baseをreturn
				}
			}
		}

		return null;
	}

	/*==========================================================================================

		UIDataを消す

	 =========================================================================================*/
	public static void RemoveUIData( EUI_TYPE eType ) // メソッド
	{
		if( null != Instance ) // インスタンスchk
		{
			// フェード用UIをクリア
			if (eType == EUI_TYPE.eUIBLACK_OUT)
			{
				Instance.m_cFadeUI = null;
			}

			for( var i = 0; i < Instance.m_acUIList.Count; ++i )
			{
				if ( Instance.m_acUIList[i].m_eType == eType )
				{
					Instance.m_acUIList.RemoveAt(i);
					break;
				}
			}
		}
	}


	/*==========================================================================================

		現在表示中のUITagを取得

	 =========================================================================================*/
	public static EUI_TYPE GetActiveUIType()
	{
		// インスタンス
		if( null != Instance )
		{
			return Instance.m_eActiveUI;
		}

		return EUI_TYPE.eUINONE;
	}

	/*==========================================================================================

		前回表示UIのUITagを取得

	 =========================================================================================*/
	public static EUI_TYPE GetPreActiveUIType()
	{
		// インスタンス
		if( null != Instance )
		{
			return Instance.m_ePreActiveUI;
		}

		return EUI_TYPE.eUINONE;
	}

	/*==========================================================================================

		ボス惑星への移行可否

	 =========================================================================================*/
	public static void SetBossPlanetEnable( Boolean bEnable )
	{
		if( null != Instance )
		{
			Instance.m_bBossPlanetEnable = bEnable;
		}
	}

	public static Boolean GetBossPlanetEnable()
	{
		if( null != Instance )
		{
			return Instance.m_bBossPlanetEnable;
		}

		return false;
	}
	

}
