/*
 * Drives a singleton quest-detail window that lists the current challenge set as rows of labels
 * and icons. Each row is a UIListData built from one of the m_cQuestObject objects, which finds
 * its widgets by walking that object's hierarchy by name. The rows are built lazily on the first
 * AppActive or AppDeactive, and are then refreshed from GalaxyManager's challenge array on open,
 * on close, on a mode change, and every frame while m_bExec is set. The contents mode decides
 * whether rows show the reward text and icon, the progress count, or neither.
 */
using System.Collections.Generic;

using UnityEngine;

using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Analytics;

public class UIActionQuestDetailLong : UIPartsBase
{
	/// <summary>
	/// Each entry becomes one row. Row order matches the challenge array order, because
	/// UpdateChallenge pairs them by index.
	/// </summary>
	[SerializeField] private List<GameObject> m_cQuestObject = null;
	[SerializeField] private UILabel m_cChallengeLabel = null;
	/// <summary>
	/// Set after the first CreateChallenge so the rows are only built once.
	/// </summary>
	private bool m_bSetup = false;
	
	/// <summary>
	/// REWARD shows the reward text and the money or gift icon, PROGRESS shows the count, and any
	/// other value blanks both.
	/// </summary>
	public enum ECONTENTS_MODE
	{
		UNDEFINE = 0,
		NONE,
		REWARD,
		PROGRESS,
	}
	
	private List<UIListData> m_lListData = new List<UIListData>();
	
	public ECONTENTS_MODE m_eContentsMode = ECONTENTS_MODE.NONE;
	/// <summary>
	/// While true, Update refreshes the rows every frame. SetExec toggles it, and opening or
	/// closing the window clears it.
	/// </summary>
	private bool m_bExec = false;
	
	/// <summary>
	/// Holds one row's widgets, found by node name, and writes one challenge into them. Any widget
	/// that is not found stays null and is skipped on update.
	/// </summary>
	public class UIListData
	{
		public GameObject m_cObject = null;
		
		public UISprite m_cSushiIcon = null;
		public UILabel m_cName = null;
		public UILabel m_cCount = null;
		public UILabel m_cReward = null;
		
		public UISprite m_cMoneyIcon = null;
		public UISprite m_cGiftIcon = null;
		
		private ChallengeParameter m_cChallenge = null;
		
		/// <summary>
		/// A null object leaves every widget null, so UpdateChallenge on that row does nothing
		/// visible.
		/// </summary>
		public UIListData( GameObject cObject )
		{
			m_cObject = cObject;
			m_cChallenge = null;
			
			if ( m_cObject != null )
			{
				SearchNode( m_cObject.transform );
			}
		}
		
		/// <summary>
		/// Depth-first search over the whole subtree. If two nodes share a name, the one visited
		/// later overwrites the earlier match.
		/// </summary>
		public void SearchNode( Transform cTrans )
		{
			if ( cTrans == null )
			{
				return;
			}
			
			// Each node is matched against at most one name, but its children are still searched
			// whatever it matched.
			if ( cTrans.name == "Label_QuestTitle" )
			{
				m_cName = cTrans.GetComponent<UILabel>();
			}
			else if ( cTrans.name == "Label_Count" )
			{
				m_cCount = cTrans.GetComponent<UILabel>();
			}
			else if ( cTrans.name == "Sprite_CheckIcon" )
			{
				m_cSushiIcon = cTrans.GetComponent<UISprite>();
			}
			else if ( cTrans.name == "Label_RewradItem" )
			{
				m_cReward = cTrans.GetComponent<UILabel>();
			}
			else if ( cTrans.name == "Sprite_ItemIcon" )
			{
				m_cMoneyIcon = cTrans.GetComponent<UISprite>();
			}
			else if ( cTrans.name == "Sprite_giftIcon" )
			{
				m_cGiftIcon = cTrans.GetComponent<UISprite>();
			}
			
			int nChildNum = cTrans.childCount;
			for( int i=0; i<nChildNum; i++ )
			{
				Transform cChild = cTrans.GetChild( i );
				SearchNode( cChild );
			}
		}
		
		/// <summary>
		/// Also stores the challenge, so a null argument clears the row: empty texts and hidden
		/// icons.
		/// </summary>
		public void UpdateChallenge( ChallengeParameter cChallenge, ECONTENTS_MODE eMode )
		{
			m_cChallenge = cChallenge;
			
			if ( m_cName != null )
			{
				if ( m_cChallenge != null )
				{
					m_cName.text = m_cChallenge.m_cDetail;
				}
				else
				{
					m_cName.text = string.Empty;
				}
			}
			
			// Reward text appears only in REWARD mode. In every other mode it is cleared, so
			// switching modes never leaves stale text.
			if ( m_cReward != null )
			{
				if ( eMode == ECONTENTS_MODE.REWARD )
				{
					if ( m_cChallenge != null )
					{
						m_cReward.text = m_cChallenge.m_cReward;
					}
					else
					{
						m_cReward.text = string.Empty;
					}
				}
				else
				{
					m_cReward.text = string.Empty;
				}
			}
			
			// The progress count is the mirror of the reward text: it is filled only in PROGRESS
			// mode.
			if ( m_cCount != null )
			{
				if ( eMode == ECONTENTS_MODE.PROGRESS )
				{
					if ( m_cChallenge != null )
					{
						m_cCount.text = m_cChallenge.m_cProgress;
					}
					else
					{
						m_cCount.text = string.Empty;
					}
				}
				else
				{
					m_cCount.text = string.Empty;
				}
			}
			
			// The check sprite is visible only for a cleared challenge. Its sprite name is
			// refreshed only while a challenge is present.
			if ( null != m_cSushiIcon )
			{
				if( null != m_cChallenge )
				{
					m_cSushiIcon.enabled = m_cChallenge.m_bClear;
					m_cSushiIcon.spriteName = ShopDatabaseManager.EasyGetFoodIconName( m_cChallenge.m_nFoodID );
				}
				else
				{
					m_cSushiIcon.enabled = false;
				}
			}
			
			// The money icon follows this flag and the gift icon its inverse, so only one of them
			// shows for a reward.
			bool bMoney = false;
			if ( m_cChallenge != null )
			{
				if ( m_cChallenge.m_eRewardType == EGIFT_TYPE.GAME_MONEY )
				{
					bMoney = true;
				}
			}
			
			if ( m_cMoneyIcon != null )
			{
				if ( eMode == ECONTENTS_MODE.REWARD )
				{
					m_cMoneyIcon.enabled = bMoney;
				}
				else
				{
					m_cMoneyIcon.enabled = false;
				}
			}
			
			// For example, in REWARD mode a non-money reward shows only the gift icon, and a row
			// without a challenge shows neither icon.
			if ( m_cGiftIcon != null )
			{
				if ( eMode == ECONTENTS_MODE.REWARD )
				{
					m_cGiftIcon.enabled = ( m_cChallenge != null ) && !bMoney;
				}
				else
				{
					m_cGiftIcon.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Only the first instance to wake is kept. Every static Easy* call is a no-op until one
	/// exists.
	/// </summary>
	private static UIActionQuestDetailLong s_cInstance = null;
	
	/// <summary>
	/// Activation turns the game object on before AppActive so the open state change runs on an
	/// active object. Deactivation disables the object only when bImmidiate is set; otherwise it
	/// just enters Close.
	/// </summary>
	public static void EasyAppSetActive( bool bTrue, bool bImmidiate = false )
	{
		if ( s_cInstance != null )
		{
			if ( bTrue )
			{
				s_cInstance.gameObject.SetActive( true );
				s_cInstance.AppActive();
			}
			else
			{
				s_cInstance.AppDeactive( bImmidiate );
			}
		}
	}
	
	public static void EasySetContentsMode( ECONTENTS_MODE eMode )
	{
		if ( s_cInstance != null )
		{
			s_cInstance.SetContentsMode( eMode );
		}
	}
	
	/// <summary>
	/// Refreshes immediately, so the new mode shows without waiting for an open or for m_bExec.
	/// </summary>
	private void SetContentsMode( ECONTENTS_MODE eMode )
	{
		m_eContentsMode = eMode;
		UpdateChallenge();
	}
	
	/// <summary>
	/// Registers the instance before the base Awake runs.
	/// </summary>
	protected override void Awake()
	{
		if ( s_cInstance == null )
		{
			s_cInstance = this;
		}
		
		base.Awake();
	}
	
	/// <summary>
	/// Builds the rows on first use, fills them, and stops per-frame refresh. It then requests Open
	/// unless the window is in Wait.
	/// </summary>
	private void AppActive()
	{
		if ( !m_bSetup )
		{
			CreateChallenge();
			m_bSetup = true;
		}
		
		UpdateChallenge();
		
		m_bExec = false;

		if( m_eState != STATE.Wait )
		{
			ChangeState( STATE.Open );
		}
	}
	
	/// <summary>
	/// Also builds and refreshes the rows, so content is ready even if the window was never opened.
	/// The Close request is skipped if the window is already in Close.
	/// </summary>
	private void AppDeactive( bool bImmidiate )
	{
		if ( !m_bSetup )
		{
			CreateChallenge();
			m_bSetup = true;
		}
		
		UpdateChallenge();
		
		m_bExec = false;
		
		if( m_eState != STATE.Close )
		{
			ChangeState( STATE.Close );
		}
		
		if( bImmidiate )
		{
			gameObject.SetActive( false );
		}
	}
	
	public override void UIStart()
	{
		
	}
	
	public override void UIClose()
	{
	}
	
	// Use this for initialization
	protected void Start()
	{
		// Starts closed, and clears the setup flag so the next open rebuilds the rows.
		m_eState	= STATE.Close;
		m_bSetup = false;
	}
	
	// Update is called once per frame
	protected void Update()
	{
		// No refresh while m_bExec is false; the rows then change only through open, close or a
		// mode change.
		if ( m_bExec == false )
		{
			return;
		}
		
		UpdateChallenge();
	}
	
	/// <summary>
	/// Clears the row list before the GalaxyManager check. If there is no manager the list stays
	/// empty, and the header label is left as it was.
	/// </summary>
	private void CreateChallenge()
	{
		if ( m_lListData != null )
		{
			m_lListData.Clear();
		}

		GalaxyManager cGalaxy = GalaxyManager.s_cInstance;
		if ( cGalaxy == null )
		{
			return;
		}
	
		if ( m_cQuestObject != null )
		{
			for ( int i = 0; i < m_cQuestObject.Count; i++ )
			{
				UIListData cList = new UIListData( m_cQuestObject[ i ] );
				
				if ( m_lListData != null )
				{
					m_lListData.Add( cList );
				}
			}
		}
		
		if ( m_cChallengeLabel != null )
		{
			m_cChallengeLabel.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Pairs row i with challenge i. For example, with 3 rows and 2 challenges, row 2 receives null
	/// and is blanked. The header label then shows the text for the challenge set's name ID.
	/// </summary>
	public void UpdateChallenge()
	{
		if ( m_lListData == null )
		{
			return;
		}

		GalaxyManager cGalaxy = GalaxyManager.s_cInstance;
		if ( cGalaxy == null )
		{
			return;
		}
		
		ChallengeParameter[] cChallenge = cGalaxy.GetChallengeParameter();
		
		if ( m_lListData != null )
		{
			// Row i reads challenge i; rows beyond the challenge array are blanked with null.
			for ( int i = 0; i < m_lListData.Count; i++ )
			{
				m_lListData[ i ].UpdateChallenge( ( i < cChallenge.Length ) ? cChallenge[ i ] : null, m_eContentsMode );
			}
		}
		
		if ( m_cChallengeLabel != null )
		{
			m_cChallengeLabel.text = GameText.EasyGetText( cGalaxy.GetChallengeSetNameID() );
		}
	}
	
	/// <summary>
	/// Static entry point for SetExec. It does nothing if no instance is registered.
	/// </summary>
	public static void EasySetExec( bool bTrue )
	{
		if ( s_cInstance != null )
		{
			s_cInstance.SetExec( bTrue );
		}
	}
	
	/// <summary>
	/// true plays the window-in clip and starts per-frame refresh; false plays the window-out clip.
	/// The select sound plays in both cases.
	/// </summary>
	public void SetExec( bool bTrue )
	{
		m_bExec = bTrue;
		
		if ( m_bExec )
		{
			UIUtility.EasyStartAnime( animation, "UIActionQuestDetailLong_WindowIn", 0.0f );
		}
		else
		{
			UIUtility.EasyStartAnime( animation, "UIActionQuestDetailLong_WindowOut", 0.0f );
		}
		
		SoundManager.EasyPlaySE( SoundLabel.SE.SELECT02 );
		
	}
	
	/// <summary>
	/// OK and Cancel both toggle the same flag, so either button opens or closes the window.
	/// </summary>
	public override void OnClick_OK( GameObject obj )
	{
		SetExec( !m_bExec );
	}
	
	public override void OnClick_Cancel( GameObject obj )
	{
		SetExec( !m_bExec );
	}
}
