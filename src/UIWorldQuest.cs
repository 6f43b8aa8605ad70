using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 惑星のチャレンジ詳細 (ワールドマップ).
/// Opened over the world map from the planet ring: lists the planet's challenges with their
/// rewards and clear marks, the way UIActionQuestDetail does in battle. OK, Cancel or Close shuts
/// it and gives the clicks back to the world map, which locked them before Show.
/// </summary>
public class UIWorldQuest : UIPartsBase
{
	[SerializeField]
	private List<GameObject> m_cQuestObject = new List<GameObject>();	// チャレンジの行

	[SerializeField]
	private UILabel m_cChallengeLabel;				// チャレンジセット名

	private List<UIActionQuestDetail.UIListData> m_lListData = new List<UIActionQuestDetail.UIListData>();

	protected void Start()
	{
		m_eState = STATE.Close;
		UISceneManager.AddUI( this, EUI_TYPE.eUIWORLD_QUESTDETAL );
	}

	/// <summary>
	/// 惑星のチャレンジを表示. Rows beyond the planet's challenges stay empty.
	/// </summary>
	public void Show( int nPlanetID )
	{
		if( m_lListData.Count == 0 )
		{
			for( int i = 0; i < m_cQuestObject.Count; i++ )
			{
				m_lListData.Add( new UIActionQuestDetail.UIListData( m_cQuestObject[i] ) );
			}
		}

		GalaxyManager cGalaxyMgr = GalaxyManager.s_cInstance;
		if( cGalaxyMgr != null )
		{
			cGalaxyMgr.InitChallengeList( nPlanetID );
			ChallengeParameter[] acChallenge = cGalaxyMgr.GetChallengeParameter();
			for( int i = 0; i < m_lListData.Count; i++ )
			{
				ChallengeParameter cChallenge = ( i < acChallenge.Length ) ? acChallenge[i] : null;
				m_lListData[i].UpdateChallenge( cChallenge, UIActionQuestDetail.ECONTENTS_MODE.REWARD );
			}
			m_cChallengeLabel.text = GameText.EasyGetText( cGalaxyMgr.GetChallengeSetNameID() );
		}

		ChangeState( STATE.Open );
		SoundManager.EasyPlaySE( SoundLabel.SE.WINDOW01, null, false, 0.0f );
	}

	public override void OnClick_OK( GameObject obj )
	{
		Hide();
	}

	public override void OnClick_Cancel( GameObject obj )
	{
		Hide();
	}

	public override void OnClick_Close( GameObject obj )
	{
		Hide();
	}

	private void Hide()
	{
		ChangeState( STATE.Close );

		UIPartsBase cWorld = UISceneManager.GetUIBase( EUI_TYPE.eUIWORLD );
		if( cWorld != null )
		{
			cWorld.SetLockClick( false );
		}
		SoundManager.EasyPlaySE( SoundLabel.SE.CANCEL01, null, false, 0.0f );
	}
}
