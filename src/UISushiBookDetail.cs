/*
 * Shows one collection entry's picture, number, name and message in a popup that opens and closes
 * by animation. Anime_Open enables the close button and enters eEXEC. Anime_Close disables the
 * button and lets Update wait for the close animation, then return to eMIN and deactivate the
 * object; only then does GetExec turn false.
 */
using UnityEngine;

public class UISushiBookDetail : UIPartsBase{

	public enum EOTHERS_STATE{
		eMIN	= 0,
		eSLEEP	= eMIN,			//!< 停止中
		eEXEC,					//!< 実行中
		eEXEC_END,				//!< 終了中
		eEXEC_END_WAIT,			//!< 終了中
		eMAX
	};
	private EOTHERS_STATE		m_eThisState;
	private bool				m_bButtonEnableAll;

	[SerializeField]
	private UILabel	m_LabelID;
	[SerializeField]
	private UILabel	m_LabelName;
	[SerializeField]
	private UILabel	m_LabelMessage;
	[SerializeField]
	private UITexture	m_Texture;


	protected override void Awake () {
		base.Awake();
		// 初期状態は開いていない
		m_eState			= UIPartsBase.STATE.Close;
		m_eThisState		= EOTHERS_STATE.eMIN;
		m_bButtonEnableAll	= false;
	}

	private void Start (){
	}
	/// <summary>
	/// Polls only in eEXEC_END_WAIT; in other states the frame does nothing.
	/// </summary>
	private void Update (){
		if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ){		//終了中
			bool	bFinish	= UIUtility.EasyCheckEndAnime( animation , "UISushiBookDetail_Close" );
			if( bFinish == true ){
				m_eThisState	= EOTHERS_STATE.eMIN;
				gameObject.SetActive( false );
			}
		}
	}

	public void SetTexture( string strPath ){
		if( m_Texture != null ){
			// Loads by Resources path; a path with no matching Texture2D leaves the texture null.
			m_Texture.mainTexture	= Resources.Load( strPath , typeof( Texture2D ) ) as Texture2D;
		}
	}
	public void SetLabelID( string strText ){
		if( m_LabelID != null ){
			m_LabelID.text	= strText;
		}
	}
	public void SetLabelName( string strText ){
		if( m_LabelName != null ){
			m_LabelName.text	= strText;
		}
	}
	public void SetLabelMessage( string strText ){
		if( m_LabelMessage != null ){
			m_LabelMessage.text	= strText;
		}
	}

	//×ボタン
	protected void OnClickButton_00( GameObject obj ){
		if( m_bButtonEnableAll == false ){
			return;
		}
		SoundManager.EasyPlaySE( SoundLabel.SE.ENTER01 , null , false , 0.0f );
		Anime_Close();
	}

	public void Anime_Open( ){
		ChangeState( UIPartsBase.STATE.Open );
		SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01 , null , false , 0.0f );
		m_bButtonEnableAll	= true;

		m_eThisState = EOTHERS_STATE.eEXEC;
	}
	public void Anime_Close( ){
		ChangeState( UIPartsBase.STATE.Close );
		m_bButtonEnableAll	= false;

		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}

	public bool GetExec(){
		if( m_eThisState == EOTHERS_STATE.eMIN ){
			return false;
		}
		return true;
	}
	/// <summary>
	/// Also false while the close animation plays, whereas GetExec stays true until it ends.
	/// </summary>
	public bool GetSceneExec(){
		if( m_eThisState == EOTHERS_STATE.eMIN ){
			return false;
		}else if( m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT ){
			return false;
		}
		return true;
	}
}
