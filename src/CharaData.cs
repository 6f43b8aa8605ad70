/*
 * Loads the character data tables from text assets under Resources and answers lookups on them,
 * mostly through static helpers that reach the instance stored in s_cInstance. Start must run
 * before any lookup. It publishes the instance, fills each table in turn, and builds the player
 * list as soon as the parameter table parses. It ends with Setup, which re-indexes the parameter
 * rows by ID so GetCharaParam can index them directly. Player stats are built in a chain: a base
 * value, plus a level bonus from CalcLevelParam, then additive and multiplicative skill growth
 * read from GameParam by CalcSkillItemPlayer. Level-up checks compare experience against the
 * level-up table, and skill unlocks compare summed item stats against a skill's required value.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================
/*!	@brief		キャラクターデータ
 *///==================================================================================

public class CharaData
{
	// ====================================================
	// 定数関数

	public const int PLAYER_RESOURCE_UNDEFINE = -1;	// 未定義のプレイヤーリソースID

	// キャラ動作テーブルID（CharaParamData.Act）のうち、処理を分けるもの
	public enum MOTION_TYPE
	{
		/// <summary>
		/// Listed value is compared against the Act value from the parameter table, so it must
		/// match the number used in that data.
		/// </summary>
		CONTROL = 6,	// 上から物を落とすボス（InitFallBall）
	}

	// ------------------------------ 外部データ ------------------------------ //
	private CharaParamDB	m_cCharaParamDB		= new CharaParamDB();	// キャラパラメーターテーブル
	private CharaActionDB	m_cCharaActionDB	= new CharaActionDB();	// キャラ動作テーブル
	private MotionDB		m_cMotionDB			= new MotionDB();		// モーション情報
	private LevelUpDB		m_cLevelUpDB		= new LevelUpDB();		// 経験値テーブル
	private CharaSkillDB	m_cCharaSkillDB		= new CharaSkillDB();	// スキルテーブル
	private AttributeDB		m_cAttrDB			= new AttributeDB();	// 属性テーブル
	private CharaPlayerDB	m_cPlayerDB			= new CharaPlayerDB();	// プレイヤー情報
	/// <summary>
	/// Filled once by CreatePlayerList during LoadCharaParam with the rows that have a nonzero
	/// player ID and chara type 0; GetPlayerList hands out this same list object.
	/// </summary>
	private List<CharaParamData> m_lstPlayerParam = new List<CharaParamData>();	// プレイヤーキャラクター一覧
	private	AIDataBase		m_cAIDataBase		= new AIDataBase();		// AIデータ
	private CamMotionDB		m_cCamMotionDB		= new CamMotionDB();	// カメラモーションデータ
	private ConditionDB		m_cConditionDB		= new ConditionDB();	// コンディション

	// ------------------------------ ローカルデータ ------------------------------ //
	private int	m_nPlayerResourceID	= PLAYER_RESOURCE_UNDEFINE;		// プレイヤーリソースID

	// ================================
	// Static メソッド

	public static CharaData	s_cInstance	= null;

	// ================================
	// メソッド

	// コンストラクタ
	public CharaData(){}

	// 開始.
	public void	Start()
	{
		// staticポインタ設定
		s_cInstance	= this;
		// パラメータ
		LoadCharaParam();
		// モーションデータ
		LoadMotionData();
		// 動作テーブル
		LoadActionTable();
		// レベルアップデータ
		LoadLevelUpData();
		// スキルデータ
		LoadSkillData();
		// 属性データ
		LoadAttrData();
		// プレイヤーデータ
		LoadPlayerData();
		// AIデータ
		LoadAIData();
		// カメラモーションデータ
		LoadCamMotionData();
		// コンディションデータ
		LoadConditionData();
		// データ整理
		Setup();
	}

	//------------------------------------
	// キャラパラメーター初期化
	public bool	LoadCharaParam()
	{
		// Stays false when the asset is missing, so a missing file and a parse failure both report
		// false, but only a parse failure is logged.
		bool	bRet = false;
			
		// The path is relative to a Resources folder and has no extension; a missing asset gives
		// null, which Unity's object truth test treats as false.
		TextAsset	cTxt = Resources.Load( "Chara/Data/chara_param_db",
										   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bRet	= m_cCharaParamDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadCharaParam() : Error!!" );
			}
			else
			{
				// Built only after a successful parse because it reads the parsed rows; entries
				// are appended to whatever the list already holds.
				CreatePlayerList( ref m_lstPlayerParam );
			}
		}

		return( bRet );
	}

	//------------------------------------
	// モーションデータロード
	public bool	LoadMotionData()
	{
		// Same pattern as LoadCharaParam: false on a missing asset or on a parse failure, with a
		// log only for the latter.
		bool	bRet = false;
			
		TextAsset	cTxt = Resources.Load( "Chara/Data/motion_db",
										   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bRet	= m_cMotionDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadMotionData() : Error!!" );
			}
		}

		return( bRet );
	}

	//------------------------------------
	// 動作テーブルデータロード
	public bool	LoadActionTable()
	{
		// Fills the action table that GetActionTable later reads by 1-based ID.
		bool	bRet = false;
			
		TextAsset	cTxt = Resources.Load( "Chara/Data/chara_action_db",
										   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bRet	= m_cCharaActionDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadActionTable() : Error!!" );
			}
		}

		return( bRet );
	}

	//------------------------------------
	// レベルアップデータロード
	public bool	LoadLevelUpData()
	{
		// Fills the level-up table that CheckLevelUp, CalcResultEntity and GetLevelUpExp read per
		// level.
		bool	bRet = false;
			
		TextAsset	cTxt = Resources.Load( "Chara/Data/level_up_db",
										   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bRet	= m_cLevelUpDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadMotionData() : Error!!" );
			}
		}

		return( bRet );
	}

	//------------------------------------
	// スキルデータロード
	public bool	LoadSkillData()
	{
		// Loads three assets in order into one skill DB and stops at the first one that fails to
		// parse; a missing asset is skipped and the method can still return true.
		TextAsset	cTxt;

		// スキルデータ
		cTxt = Resources.Load( "Chara/Data/chara_skill_db",
							   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bool	bRet = m_cCharaSkillDB.LoadSkillData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadSkillData() : Error!!" );
				return( bRet );
			}
		}

		// スキルテーブルデータ
		cTxt = Resources.Load( "Chara/Data/chara_skillset_db",
							   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bool	bRet = m_cCharaSkillDB.LoadSkillTblData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadSkillTblData() : Error!!" );
				return( bRet );
			}
		}

		// スキルショップデータ
		cTxt = Resources.Load( "Chara/Data/chara_skillshop_db",
							   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bool	bRet = m_cCharaSkillDB.LoadSkillShopData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadSkillShopData() : Error!!" );
				return( bRet );
			}
		}

		// Reached when every asset that was found parsed, including the case where none were
		// found.
		return( true );
	}

	//------------------------------------
	// プレイヤー情報データロード
	public bool	LoadPlayerData()
	{
		// Unlike the loaders that return bRet, a missing player asset still returns true; only a
		// parse failure returns false.
		TextAsset	cTxt;

		// プレイヤー情報データ
		cTxt = Resources.Load( "Chara/Data/chara_player_db",
							   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bool	bRet = m_cPlayerDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "m_cPlayerDB.LoadData() : Error!!" );
				return( bRet );
			}
		}

		return( true );
	}

	//------------------------------------
	// AIデータロード
	public bool	LoadAIData()
	{
		bool	bRet = false;
			
		TextAsset	cTxtAIState = Resources.Load( "AI/AIStateDB", typeof(TextAsset) ) as TextAsset;
		TextAsset	cTxtAIAction = Resources.Load( "AI/AIStateActionDB", typeof(TextAsset) ) as TextAsset;
		// Both AI assets must load, because the AI database parses the state table and the
		// state-action table together in one call.
		if( cTxtAIState && cTxtAIAction )
		{
			bRet = m_cAIDataBase.LoadData( cTxtAIState.text, cTxtAIAction.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadAIData() : Error!!" );
			}
		}

		return( bRet );
	}

	//------------------------------------
	// カメラモーションデータロード
	public bool	LoadCamMotionData()
	{
		bool	bRet = false;
			
		// The asset name is used exactly as written; renaming the file means changing this string.
		TextAsset	cTxt = Resources.Load( "Chara/Data/cam_motin_db",
										   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bRet	= m_cCamMotionDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadCamMotionData() : Error!!" );
			}
		}

		return( bRet );
	}

	//------------------------------------
	// コンディションデータロード
	private bool	LoadConditionData()
	{
		// Private because only Start calls it; GetConditionData then delegates lookups to the same
		// DB.
		bool	bRet = false;
			
		TextAsset	cTxt = Resources.Load( "Chara/Data/condition_db",
										   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bRet	= m_cConditionDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "CharaData.LoadConditionData() : Error!!" );
			}
		}

		return( bRet );
	}

	// データの整理
	private void Setup()
	{
		// When the CharaManager singleton does not exist yet, nothing is built, m_acFixCharaParam
		// stays unset, and every GetCharaParam call returns null.
		if( MonoBehaviourSingleton<CharaManager>.Instance != null &&
			m_cCharaParamDB != null && m_cCharaParamDB.m_cCharaParam != null )
		{
			int		i   = 0;
			// Starts at 0, so an empty table still yields a one-slot lookup array.
			int nMax = 0;
			CharaParamData[]	acList = m_cCharaParamDB.m_cCharaParam.data;
			int	nNum = acList.Length;

			for( i = 0 ; i < nNum ; i ++ )
			{
				// First pass finds the largest ID so the lookup array can be sized for direct
				// indexing.
				if( nMax < acList[i].ID ){ nMax = acList[i].ID; }
			}
			// Sparse by design. For example, rows with IDs 1, 3 and 7 give a length-8 array in
			// which indices 0, 2, 4, 5 and 6 stay null.
			m_cCharaParamDB.m_acFixCharaParam = new CharaParamData[nMax+1];
			for( i = 0 ; i < nNum ; i ++ )
			{
				int	nID = acList[i].ID;
				// When two rows share an ID, the later row overwrites the earlier one.
				m_cCharaParamDB.m_acFixCharaParam[nID] = acList[i];
			}
		}
	}

	// モデルのロード
	public GameObject	LoadCharaResource( int nCharaID )
	{
		CharaParamData		cParam = GetCharaParam( nCharaID );
		// The model is looked up by the row's model name inside a fixed model folder.
		string	strPath = "Chara/Model/1.0.0/" + cParam.GetModelName();
		// Gives null when no prefab exists at that path; the prefab is only loaded here, not
		// instantiated.
		return ( Resources.Load( strPath, typeof(GameObject) ) as GameObject );
	}

	// プレイヤー情報の取得
	public GameObject	GetPlayerGameObject()
	{
		if ( m_cCharaParamDB != null && m_cCharaParamDB.m_cCharaParam != null )
		{
			CharaParamData[]		acList = m_cCharaParamDB.m_cCharaParam.data;
			int						nNum = acList.Length;
			// Reset first, so the stored ID reflects only this search. GetPlayerParam later reads
			// the same field.
			m_nPlayerResourceID = PLAYER_RESOURCE_UNDEFINE;
			
			for ( int i=0 ; i<nNum ; i++ )
			{
				// linking playerID
				if ( acList[i].GetPlayerID() == GameParam.GetActionPlayerID() &&
				     acList[i].GetCharaType() == 0 ) {
					m_nPlayerResourceID = acList[i].ID;
					break;
				}
			}

			// Loads the model for whatever ID the search left in the field.
			return ( LoadCharaResource( m_nPlayerResourceID ) );
		}
		return ( null );
	}

	//------------------------------------
	// プレイヤーリストの作成
	public void	CreatePlayerList( ref List<CharaParamData> lstList )
	{
		// Uses the raw row array, not the ID-indexed one, so this works before Setup has run, as
		// it must when called from LoadCharaParam.
		if( m_cCharaParamDB != null && m_cCharaParamDB.m_cCharaParam != null )
		{
			CharaParamData[]		acList = m_cCharaParamDB.m_cCharaParam.data;
			int						nNum = acList.Length;

			for( int i = 0 ; i < nNum ; i ++ )
			{
				if( acList[i].GetPlayerID() != 0 && acList[i].GetCharaType() == 0 )
				{
					lstList.Add( acList[i] );
				}
			}
		}
	}

	//------------------------------------
	// プレイヤーリスト取得
	public List<CharaParamData> GetPlayerList()
	{
		return( m_lstPlayerParam );
	}

	//------------------------------------
	// プレイヤーのリソースのリンク
	public void				SetPlayerResourceID( int nID )
	{
		// Lets callers choose the player's parameter row directly, without the search in
		// GetPlayerGameObject.
		m_nPlayerResourceID = nID;
	}

	//------------------------------------
	// プレイヤー情報の取得
	public CharaParamData	GetPlayerParam()
	{
		// Gives null while the ID is still PLAYER_RESOURCE_UNDEFINE, because GetCharaParam rejects
		// negative IDs.
		return( GetCharaParam( m_nPlayerResourceID ) );
	}

	//------------------------------------
	// リソースIDからキャラパラメータを返す
	public CharaParamData	GetCharaParam( int nCharaID )
	{
		// Depends on Setup having built the ID-indexed array. IDs out of range or falling into a
		// gap both give null.
		if( m_cCharaParamDB != null && m_cCharaParamDB.m_acFixCharaParam != null )
		{
			CharaParamData[]		acList = m_cCharaParamDB.m_acFixCharaParam;
			int						nNum = acList.Length;
			if( nCharaID >= 0 && nCharaID < nNum )
			{
				return( acList[nCharaID] );
			}
		}
		return ( null );
	}

	//------------------------------------
	// キャラパラメータのリストを返す
	public CharaParamData[]	GetCharaParamList()
	{
		if ( m_cCharaParamDB != null && m_cCharaParamDB.m_cCharaParam != null )
		{
			// Returns the raw rows in file order, not the ID-indexed array, so an index here is
			// not a character ID.
			return( m_cCharaParamDB.m_cCharaParam.data );
		}
		return ( null );
	}

	//------------------------------------
	// 動作テーブル情報の取得
	public CharaActionData	GetActionTable( int nActID )
	{
		if( m_cCharaActionDB != null && m_cCharaActionDB.m_cActionTable != null )
		{
			int						nNum = m_cCharaActionDB.m_cActionTable.data.Length;
			// Action IDs are 1-based: ID 1 reads data[0], and ID 0 or below gives null.
			int						nArray = nActID - 1;
			if( nArray >= 0 && nArray < nNum )
			{
				return( m_cCharaActionDB.m_cActionTable.data[nArray] );
			}
		}
		return ( null );
	}

	//------------------------------------
	// モーションデータ情報取得
	public MotionData	GetMotionData( int nMotionID )
	{
		if( m_cMotionDB != null && m_cMotionDB.m_acFixMotion != null )
		{
			int	nNum = m_cMotionDB.m_acFixMotion.Length;
			// Unlike action IDs, motion IDs index the array directly, starting at 0.
			if( nMotionID >= 0 && nMotionID < nNum )
			{
				return( m_cMotionDB.m_acFixMotion[nMotionID] );
			}
		}

		return( null );
	}

	//------------------------------------
	// カメラモーションデータ情報取得
	public CamMotionData GetCamMotionData( CamMotionID.ECAMERA_MOTION_ID eCamMotionID )
	{
		if( m_cCamMotionDB != null )
		{
			// Camera motion enum values are shifted to a 0-based index, so value 1 reads entry 0.
			// Values of 0 or below give null, and the upper bound is left to the camera motion DB.
			int		nID = (int)eCamMotionID - 1;
			if( nID >= 0 )
			{
				return( m_cCamMotionDB.GetCamMotionData( nID ) );
			}
		}

		return( null );
	}

	//------------------------------------
	// コンディションデータ情報取得
	public ConditionData GetConditionData( int nConditionID )
	{
		if( m_cConditionDB != null )
		{
			return( m_cConditionDB.GetConditionData( nConditionID ) );
		}

		return( null );
	}

	// 取得.
	public CharaSkill	GetCharaSkill( int nID )
	{
		return( null );
	}

	// トレーニングで覚えるスキルをルールで取得
	public int GetInitSkill( int nPlayerID, int nNo = 0 )
	{
		return 0;
	}

	//------------------------------------
	// スキルテーブル情報の取得
	public CharaSkillDB	GetCharaSkillDB()
	{
		return( m_cCharaSkillDB );
	}

	//------------------------------------
	// オサレ関数：レベルアップチェック
	public static bool EasyCheckLevelUp()
	{
		// Static wrapper; gives false when Start has not yet published an instance.
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			return( cInstance.CheckLevelUp() );
		}

		return( false );
	}

	//------------------------------------
	// オサレ関数：リザルトエンティティ計算
	public static bool CalcResultEntity( ResultEntity cEntity )
	{
		// Works on a preview: it computes the level and experience after adding the result
		// experience and writes them into cEntity, leaving the stored level unchanged.
		if( s_cInstance == null ){ return( false ); }
		LevelUpDB	cLevelUpDB = s_cInstance.m_cLevelUpDB;
		if( cLevelUpDB == null ){ return( false ); }

		bool	bLevelUp = false;

		if( cLevelUpDB != null )
		{
			int	nMaxLevel = cLevelUpDB.GetMaxLevel();
			int	nLevel = GameParam.GetActionPlayerLevel();
			int	nExp = GameParam.GetActionPlayerExp();
			// The gained experience is added to the current total, so thresholds from the table
			// are treated as cumulative.
			nExp += GameParam.GetResultExp();
			// The effective top level is the lower of the table's maximum and the player's level
			// cap.
			if( nMaxLevel > GameParam.GetActionPlayerLevelCap() )
			{
				nMaxLevel = GameParam.GetActionPlayerLevelCap();
			}
			// At or above the top level it returns at once, and cEntity is not written.
			if( nLevel >= nMaxLevel ){ return( false ); }
			// Each pass tests the threshold of the current level, so one large gain can raise
			// several levels. The loop count is bounded by nMaxLevel. Example: at level 3 with 100
			// exp plus 50 gained, GetExp(3)=120 and GetExp(4)=200 give level 4 and exp 150.
			for( int i = 0 ; i < nMaxLevel ; i ++ )
			{
				int	nBase = cLevelUpDB.GetExp( nLevel );
				if( nExp >= nBase )
				{
					nLevel ++;
					bLevelUp = true;
					if( nLevel >= nMaxLevel )
					{
						// On reaching the top level, experience is clamped to the last threshold
						// and the result experience is rewritten as the part that still counted.
						// Example: thresholds up to GetExp(4)=300, stored exp 250 and a 100 gain
						// give a result exp of 50 and an entity exp of 300.
						int	nNextExp = cLevelUpDB.GetExp( nMaxLevel - 1 );
						nExp = nNextExp - GameParam.GetActionPlayerExp();
						GameParam.SetResultExp( nExp );
						nExp = nNextExp;
						break;
					}
				}
				else
				{
					break;
				}
			}
			// Also written when no level was gained, in which case only the experience changes.
			cEntity.m_nLevel = nLevel;
			cEntity.m_nExp = nExp;
		}

		return( bLevelUp );
	}

	//------------------------------------
	// レベルアップチェック
	public bool	CheckLevelUp()
	{
		// Unlike CalcResultEntity, this uses the stored experience as it is and commits each new
		// level to GameParam as it goes.
		bool	bRet = false;
		
		if( m_cLevelUpDB != null )
		{
			int	nMaxLevel = m_cLevelUpDB.GetMaxLevel();
			int		nLevel = GameParam.GetActionPlayerLevel();
			int		nExp = GameParam.GetActionPlayerExp();
			if( nMaxLevel > GameParam.GetActionPlayerLevelCap() )
			{
				nMaxLevel = GameParam.GetActionPlayerLevelCap();
			}
			// The early return at the top level skips SetResultLevelUp, so the stored level-up
			// flag keeps its previous value.
			if( nLevel >= nMaxLevel ){ return( false ); }
			for( int i = 0 ; i < nMaxLevel ; i ++ )
			{
				int	nBase = m_cLevelUpDB.GetExp( nLevel );
				// Records the threshold of the level being tested, so after the loop it holds the
				// experience needed for the next level.
				GameParam.SetResultNextExp( nBase );
				if( nExp >= nBase )
				{
					nLevel ++;
					GameParam.SetActionPlayerLevel( nLevel );
					bRet = true;
					if( nLevel >= nMaxLevel )
					{
						// At the top level there is no next threshold, so 0 is stored instead.
						GameParam.SetResultNextExp( 0 );
						break;
					}
				}
				else
				{
					break;
				}
			}
			GameParam.SetResultLevelUp( bRet );
		}

		return( bRet );
	}

	//------------------------------------
	// レベルアップ値取得
	public int	GetLevelUpExp( int nLevel )
	{
		if( m_cLevelUpDB != null )
		{
			return( m_cLevelUpDB.GetExp( nLevel ) );
		}
		return( 0 );
	}

	//------------------------------------
	// AIデータベース取得
	public AIDataBase		GetAIDataBase()
	{
		return( m_cAIDataBase );
	}

	//------------------------------------
	// プレイヤーの情報取得
	// プレイヤーIDを指定
	public CharaPlayerData	GetPlayerData( CharacterUsrd cCharaUsrd )
	{
		// Resolves in two steps: characterID to the parameter row, then that row's player ID to
		// the player table.
		if( cCharaUsrd != null )
		{
			CharaParamData		cParam = GetCharaParam( cCharaUsrd.characterID );
			return( GetPlayerData( cParam ) );
		}
		return( null );
	}


	//------------------------------------
	// オスレ関数：プレイヤー
	public static CharaPlayerData EasyGetPlayerData( CharacterUsrd cCharaUsrd )
	{
		// Static wrapper; gives null when Start has not yet published an instance.
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			return( cInstance.GetPlayerData( cCharaUsrd ) );
		}
		return( null );
	}

	//------------------------------------
	// プレイヤーの情報取得
	// パラメーターを指定
	public CharaPlayerData	GetPlayerData( CharaParamData cParam )
	{
		if( cParam != null )
		{
			// A row whose player ID has no entry in the player table yields whatever the player DB
			// returns for a missing ID.
			return( m_cPlayerDB.GetPlayerData( cParam.GetPlayerID() ) );
		}
		return( null );
	}

	//------------------------------------
	// オスレ関数：プレイヤー
	public static CharaPlayerData EasyGetPlayerData( CharaParamData cParam )
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			return( cInstance.GetPlayerData( cParam ) );
		}
		return( null );
	}

	//------------------------------------
	// オスレ関数：プレイヤーの人数
	public static int	GetPlayerDataMax()
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance != null &&
			cInstance.m_cPlayerDB != null &&
			cInstance.m_cPlayerDB.m_cPlayerMstd != null &&
			cInstance.m_cPlayerDB.m_cPlayerMstd.data != null )
		{
			// Counts the rows of the player master data; gives 0 when no instance exists or the
			// table was not loaded.
			return( cInstance.m_cPlayerDB.m_cPlayerMstd.data.Length );
		}
		return( 0 );
	}

	//------------------------------------
	// スキルテーブル取得
	public static CharaSkillTblData	GetSkillTableData
	( CharacterUsrd	cCharaUsrd = null	// キャラクターIDから
	)
	{
		CharaData		cInstance = s_cInstance;
		if( cInstance == null ){ return( null ); }
		CharaSkillDB	cSkillDB = cInstance.GetCharaSkillDB();
		if( cSkillDB == null ){ return( null ); }

		// With the default null argument GetPlayerData gives null, so this overload then returns
		// null.
		CharaPlayerData	cPlayerData = cInstance.GetPlayerData( cCharaUsrd );
		if( cPlayerData != null )
		{
			int		nSkillBordID = cPlayerData.GetSkillBordID();
			// Each player's skill board ID selects its skill set in the skill DB.
			CharaSkillTblData	cTableData = cSkillDB.GetSkillSetData( nSkillBordID );
			return( cTableData );
		}

		return( null );
	}

	//------------------------------------
	// スキルテーブル取得
	public static CharaSkillTblData	GetSkillTableData
	( CharaPlayerData	cPlayerData	// プレイヤーデータから
	)
	{
		CharaData		cInstance = s_cInstance;
		if( cInstance == null ){ return( null ); }
		CharaSkillDB	cSkillDB = cInstance.GetCharaSkillDB();
		if( cSkillDB == null ){ return( null ); }

		if( cPlayerData != null )
		{
			int		nSkillBordID = cPlayerData.GetSkillBordID();
			CharaSkillTblData	cTableData = cSkillDB.GetSkillSetData( nSkillBordID );
			return( cTableData );
		}

		return( null );
	}

	//------------------------------------
	// スキルデータ取得
	public static CharaSkillData	GetSkillData
	( CharacterUsrd	cCharaUsrd = null,	// キャラクターID
	  int	nTableID = 0,				// テーブルID(五種類)
	  int	nOpenID = 0 )				// 選択肢(三種類)
	{
		CharaSkillData	cSkillData = null;

		CharaData		cInstance = s_cInstance;
		if( cInstance == null ){ return( null ); }
		CharaSkillDB	cSkillDB = cInstance.GetCharaSkillDB();
		if( cSkillDB == null ){ return( null ); }

		CharaPlayerData	cPlayerData = cInstance.GetPlayerData( cCharaUsrd );
		if( cPlayerData != null )
		{
			int		nSkillBordID = cPlayerData.GetSkillBordID();
			CharaSkillTblData	cTableData = cSkillDB.GetSkillSetData( nSkillBordID );
			if( cTableData != null )
			{
				// The table ID and the open ID pick one skill ID out of the player's skill set;
				// the parameter comments give five tables with three choices each.
				int	nSkillID = cTableData.GetSkillID( nTableID, nOpenID );
				cSkillData = cSkillDB.GetSkillData( nSkillID );
			}
		}

		return( cSkillData );
	}

	//------------------------------------
	// オープンしているかの条件計算
	public static int[] GetSkillOpenRate
	( CharaSkillData	cSkillData,
	  SkillItemUsrd[]		cItemData )
	{
		// Returned as {current, required}. Both stay 0 when the skill is null or its open ID is
		// not one of the listed cases.
		int[]	anOpen = new int[2];

		if( cSkillData != null )
		{
			int	nItemMax = cItemData.Length;
			int	nOpenID = cSkillData.GetOpenID();
			int	nOpenVal = cSkillData.GetOpenValue();

			switch( nOpenID )
			{
			// Counts filled item slots rather than summing a stat, so stacked items cannot inflate
			// it; the requirement here is always 5.
			case 1:	// 数（攻撃のソルジャー数で）
				// たくさん重なってもだめなのでセット数
				int	nNum = 0;
				for( int i = 0 ; i < nItemMax ; i ++ )
				{
					if( cItemData != null && cItemData[i] != null ){ nNum ++; }
				}
				anOpen[0] = nNum;

				// 5固定
				anOpen[1] = 5;
				break;

			case 2:	// 攻撃
				int	nAttack = 0;
				for( int i = 0 ; i < nItemMax ; i ++ )
				{
					if( cItemData != null && cItemData[i] != null )
					{
						// Sums the attack of every filled slot; the requirement comes from the
						// skill's open value, as in the stat cases below.
						nAttack += cItemData[i].attack;
					}
				}
				anOpen[0] = nAttack;

				// データ値
				anOpen[1] = nOpenVal;
				break;

			case 3:	// 防御
				int	nDefense = 0;
				for( int i = 0 ; i < nItemMax ; i ++ )
				{
					if( cItemData != null && cItemData[i] != null )
					{
						nDefense += cItemData[i].defense;
					}
				}
				anOpen[0] = nDefense;

				// データ値
				anOpen[1] = nOpenVal;
				break;

			case 4:	// HP
				int	nLife = 0;
				for( int i = 0 ; i < nItemMax ; i ++ )
				{
					if( cItemData != null && cItemData[i] != null )
					{
						nLife += cItemData[i].life;
					}
				}
				anOpen[0] = nLife;

				// データ値
				anOpen[1] = nOpenVal;
				break;

			case 5:	// スキル
				int	nSkill = 0;
				for( int i = 0 ; i < nItemMax ; i ++ )
				{
					if( cItemData != null && cItemData[i] != null )
					{
						nSkill += cItemData[i].skill;
					}
				}
				anOpen[0] = nSkill;

				// データ値
				anOpen[1] = nOpenVal;
				break;

			case 6:	// クリティカル
				int	nCritical = 0;
				for( int i = 0 ; i < nItemMax ; i ++ )
				{
					if( cItemData != null && cItemData[i] != null )
					{
						nCritical += cItemData[i].critical;
					}
				}
				anOpen[0] = nCritical;

				// データ値
				anOpen[1] = nOpenVal;
				break;
			}
		}

		return( anOpen );
	}
	
	//------------------------------------
	// オープンしているかの条件（アイテム）
	public static bool IsSkillOpen( CharaSkillData cSkillData, SkillItemUsrd[] cItemData )
	{
		// The initial array is replaced by the one GetSkillOpenRate returns.
		bool	bOpen = false;

		int[]	anOpen = new int[2];
		anOpen = GetSkillOpenRate( cSkillData, cItemData );

		// The skill is open when the current value reaches the required one. An open ID outside 1
		// to 6 leaves both at 0, which counts as open.
		if( cSkillData != null )
		{
			if( cSkillData.GetOpenID() == 1 )
			{
				bOpen = ( anOpen[0] >= anOpen[1] );
			}
			else
			{
				bOpen = ( anOpen[0] >= anOpen[1] );
			}
		}

		return( bOpen );
	}

	//------------------------------------
	// スキル開放時のパラメータ反映
	public static void	AddParamSkillOpen( CharaSkillData cSkill )
	{
		// cSkill is used without a check, so it must not be null.
		int	nGrowID = cSkill.GetGrowID();
		int	nGrowStartIf = cSkill.GetGrowStartIf();

		// The grow value is a percentage: 20 gives fGrow 1.2 and fClear 0.8. Raising cases use
		// fGrow and reducing cases use fClear.
		float	fGrow = ( 100.0f + cSkill.GetGrowValue() ) * 0.01f;
		float	fClear = ( 100.0f - cSkill.GetGrowValue() ) * 0.01f;
		// Start condition 1 applies a fixed scale at battle start; any other value registers a
		// real-time scale that carries the condition and start value.
		if( nGrowStartIf == 1 )	// 戦闘開始
		{
			switch( nGrowID )
			{
			// Each grow ID maps to one GameParam slot. The slot numbers do not follow the grow IDs
			// in order, and grow IDs not listed here change nothing.
			case 1:
				GameParam.SetScalePlayerGrowUp( 0, fGrow );
				break;
			case 2:
				GameParam.SetScalePlayerGrowUp( 1, fGrow );
				break;
			case 3:
				GameParam.SetScalePlayerGrowUp( 2, fGrow );
				break;
			case 4:
				GameParam.SetScalePlayerGrowUp( 3, fGrow );
				break;
			case 5:
				GameParam.SetScalePlayerGrowUp( 5, fGrow );
				break;
			case 6:
				GameParam.SetScalePlayerGrowUp( 6, fGrow );
				break;
			case 7:
				GameParam.SetAttributeAttackGrowUp( 2, fGrow );
				break;
			case 8:
				GameParam.SetAttributeAttackGrowUp( 3, fGrow );
				break;
			case 9:
				GameParam.SetAttributeAttackGrowUp( 5, fGrow );
				break;
			case 10:
				GameParam.SetAttributeAttackGrowUp( 6, fGrow );
				break;
			case 11:
				GameParam.SetAttributeAttackGrowUp( 4, fGrow );
				break;
			case 12:
				GameParam.SetAttributeAttackGrowUp( 7, fGrow );
				break;
			case 13:
				GameParam.SetAttributeDefenseGrowUp( 2, fClear );
				break;
			case 14:
				GameParam.SetAttributeDefenseGrowUp( 3, fClear );
				break;
			case 15:
				GameParam.SetAttributeDefenseGrowUp( 5, fClear );
				break;
			case 16:
				GameParam.SetAttributeDefenseGrowUp( 6, fClear );
				break;
			case 17:
				GameParam.SetAttributeDefenseGrowUp( 4, fClear );
				break;
			case 18:
				GameParam.SetAttributeDefenseGrowUp( 7, fClear );
				break;
			case 19:
				GameParam.SetStopConditionGrowUp( 6, fClear );
				break;
			case 20:
				GameParam.SetStopConditionGrowUp( 5, fClear );
				break;
			case 21:
				GameParam.SetStopConditionGrowUp( 3, fClear );
				break;
			case 22:
				GameParam.SetStopConditionGrowUp( 4, fClear );
				break;
			case 23:
				GameParam.SetStopConditionGrowUp( 7, fClear );
				break;
			case 24:
				GameParam.SetStopConditionGrowUp( 2, fClear );
				break;
			case 25:
				GameParam.SetStopConditionGrowUp( 8, fClear );
				break;
			case 26:
				GameParam.SetScalePlayerGrowUp( 7, fGrow );
				break;
			case 27:
				GameParam.SetScalePlayerGrowUp( 8, fGrow );
				break;
			case 28:
				GameParam.SetScalePlayerGrowUp( 9, fClear );
				break;
			case 29:
				GameParam.SetScalePlayerGrowUp( 10, fGrow );
				// Grow ID 29 is the only battle-start case that also stores the raw start value,
				// in scale slot 15.
				GameParam.SetScalePlayerGrowUp( 15, cSkill.GetGrowStartValue() );
				break;
			case 32:
				GameParam.SetScalePlayerGrowUp( 13, fClear );
				break;
			case 33:
				GameParam.SetScalePlayerGrowUp( 14, fGrow );
				break;
			case 34:
				GameParam.SetFlagPlayerGrowUp( 0, true );
				break;
			}
		}
		else	// リアルタイム
		{
			float	fStart = cSkill.GetGrowStartValue();
			switch( nGrowID )
			{
			// Only grow IDs 1, 5, 30 and 31 have a real-time form; IDs 30 and 31 exist only here.
			case 1: 
				GameParam.SetScalePlayerGrowUpRealTime( 0, fGrow, nGrowStartIf, fStart );
				break;
			case 5: 
				GameParam.SetScalePlayerGrowUpRealTime( 5, fGrow, nGrowStartIf, fStart );
				break;
			case 30: 
				GameParam.SetScalePlayerGrowUpRealTime( 11, fGrow, nGrowStartIf, fStart );
				break;
			case 31:
				GameParam.SetScalePlayerGrowUpRealTime( 12, fGrow, nGrowStartIf, fStart );
				break;
			}
		}
	}

	//------------------------------------
	// スキル倍率の開始条件値取得
	public static float	GetSkillScaleStartValue( ActivePlayerScaleStart	cStart,
												 CharaBase	cChara = null )
	{
		// Returns a factor. 1.0 means no effect, and it is the result whenever the condition is
		// not met or cannot be checked.
		if( cStart.m_nStartID == 2 )	// スキップポイント
		{
			// Start ID 2 gives a bonus amount instead of a factor. For example, m_fValue 1.5 with
			// a result money of 200 returns 100.
			float	fRate = cStart.m_fValue - 1.0f;
			return( GameParam.GetResultMoney() * fRate );
		}

		if( cStart.m_nStartID == 3 )	// プレイヤーの体力が割合以上
		{
			CharaPlayer		cPlayer = CharaManager.GetPlayerChara();
			// Requiring a positive max life avoids dividing by zero. Life is turned into a
			// percentage: 30 of 120 gives 25, which start ID 4 accepts against a start value of
			// 30.
			if( cPlayer != null && cPlayer.GetLifeMax() > 0 )
			{
				float	fRate = ( 100.0f * cPlayer.GetLife() ) / cPlayer.GetLifeMax();
				if( fRate >= cStart.m_fStartVal )
				{
					return( cStart.m_fValue );
				}
			}
			return( 1.0f );
		}

		if( cStart.m_nStartID == 4 )	// プレイヤーの体力が割合以下
		{
			CharaPlayer		cPlayer = CharaManager.GetPlayerChara();
			if( cPlayer != null && cPlayer.GetLifeMax() > 0 )
			{
				float	fRate = ( 100.0f * cPlayer.GetLife() ) / cPlayer.GetLifeMax();
				if( fRate <= cStart.m_fStartVal )
				{
					return( cStart.m_fValue );
				}
			}
			return( 1.0f );
		}

		if( cStart.m_nStartID == 5 )	// キャラクターの体力が割合以上
		{
			// Start IDs 5 and 6 test the given character instead of the player and return 1.0 when
			// it is omitted.
			if( cChara != null && cChara.GetLifeMax() > 0 )
			{
				float	fRate = ( 100.0f * cChara.GetLife() ) / cChara.GetLifeMax();
				if( fRate >= cStart.m_fStartVal )
				{
					return( cStart.m_fValue );
				}
			}
			return( 1.0f );
		}

		if( cStart.m_nStartID == 6 )	// キャラクターの体力が割合以下
		{
			if( cChara != null && cChara.GetLifeMax() > 0 )
			{
				float	fRate = ( 100.0f * cChara.GetLife() ) / cChara.GetLifeMax();
				if( fRate <= cStart.m_fStartVal )
				{
					return( cStart.m_fValue );
				}
			}
			return( 1.0f );
		}

		return( 1.0f );
	}

	//====================================================
	// ソルジャータイプ
	// おさまら
	public static EGAMETEXT		EasyGetSoldierTypeName( int nSoldierType )
	{
		// Only soldier types 0 to 2 have names; any other value gives the DUMMY text.
		if( nSoldierType < 0 || nSoldierType >= 3 )
		{
			return( EGAMETEXT.DUMMY );
		}

		EGAMETEXT[]		aeTypeName = new EGAMETEXT[]
		{
			EGAMETEXT.SOLDIER_TYPE_MELEE,	// 戦士型
			EGAMETEXT.SOLDIER_TYPE_RANGED,	// 遠距離型
			EGAMETEXT.SOLDIER_TYPE_REPAIR,	// 回復型
		};

		return( aeTypeName[nSoldierType] );
	}

	//====================================================
	// スキルアイテム
	// おさまら
	public static int	EasyGetSkillItemMixMoney( int nRare )
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			CharaSkillDB	cDB = cInstance.GetCharaSkillDB();
			if( cDB != null )
			{
				// The price is looked up by rarity in the skill DB; without an instance the result
				// is 0.
				return( cDB.GetSkillItemMixMoney( nRare ) );
			}
		}

		return( 0 );
	}

	// おさまら
	public static int	EasyGetSkillItemSellMoney( int nRare )
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			CharaSkillDB	cDB = cInstance.GetCharaSkillDB();
			if( cDB != null )
			{
				return( cDB.GetSkillItemSellMoney( nRare ) );
			}
		}

		return( 0 );
	}

	//====================================================
	// プレイヤー
	public static int	CalcPlayerAttack()
	{
		// The order matters: the level bonus is added before the skill item growth, so the item
		// scale also multiplies the level bonus.
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			CharaParamData	cParam = cInstance.GetPlayerParam();
			if( cParam != null )
			{
				int	nValue = cParam.GetAttack();
				nValue = CalcLevelPlayer( 0, nValue );
				nValue = CalcSkillItemPlayer( 0, nValue );
				return( nValue );
			}
		}

		// Falls back to 1, while the other stat helpers fall back to 0.
		return( 1 );
	}

	public static int	CalcPlayerDefense()
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			CharaParamData	cParam = cInstance.GetPlayerParam();
			if( cParam != null )
			{
				int	nValue = cParam.GetDefense();
				nValue = CalcLevelPlayer( 1, nValue );
				nValue = CalcSkillItemPlayer( 1, nValue );
				return( nValue );
			}
		}
		return( 0 );
	}

	public static int	CalcPlayerLifeMax()
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance != null )
		{
			CharaParamData	cParam = cInstance.GetPlayerParam();
			if( cParam != null )
			{
				int	nValue = cParam.GetLife();
				nValue = CalcLevelPlayer( 2, nValue );
				nValue = CalcSkillItemPlayer( 2, nValue );
				return( nValue );
			}
		}
		return( 0 );
	}

	// おさまら
	public static int	CalcPlayerSkillPower()
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance == null ){ return( 0 ); }

		CharaParamData	cParam = cInstance.GetPlayerParam();
		if( cParam == null ){ return( 0 ); }

		// Skill power and critical take their base from the player table, while attack, defense
		// and life take it from the parameter row.
		CharaPlayerData	cPlayer = cInstance.GetPlayerData( cParam );
		if( cPlayer == null ){ return( 0 ); }

		int	nValue = cPlayer.GetSkillPower();
		nValue = CalcLevelPlayer( 3, nValue );
		nValue = CalcSkillItemPlayer( 3, nValue );

		return( nValue );
	}

	// おさまら
	public static int	CalcPlayerCritical()
	{
		CharaData	cInstance = s_cInstance;
		if( cInstance == null ){ return( 0 ); }

		CharaParamData	cParam = cInstance.GetPlayerParam();
		if( cParam == null ){ return( 0 ); }

		CharaPlayerData	cPlayer = cInstance.GetPlayerData( cParam );
		if( cPlayer == null ){ return( 0 ); }

		int	nValue = cPlayer.GetCriticalPower();
		nValue = CalcLevelPlayer( 4, nValue );
		nValue = CalcSkillItemPlayer( 4, nValue );

		return( nValue );
	}

	// おさまら
	public static float	GetPlayerAttackDistance()
	{
		return( 1.0f );
	}

	//------------------------------------
	// スキルアイテム計算
	public static int	CalcSkillItemPlayer
	( int	nType,
	  int	nValue )
	{
		// Type codes are the ones CalcLevelPlayer uses. The additive growth is applied before the
		// scale, so 60 plus 10 with a scale of 1.2 gives 84 before UtilMath.ChangeInt.
		switch( nType )
		{
		case 0:
			nValue += GameParam.GetAddPlayerGrowUp( 0 );
			float	fAttack = (float)nValue;
			fAttack *= GameParam.GetScalePlayerGrowUp( 0 );
			return( UtilMath.ChangeInt( fAttack ) );

		case 1:
			nValue += GameParam.GetAddPlayerGrowUp( 1 );
			float	fDefense = (float)nValue;
			fDefense *= GameParam.GetScalePlayerGrowUp( 1 );
			return( UtilMath.ChangeInt( fDefense ) );

		case 2:
			nValue += GameParam.GetAddPlayerGrowUp( 2 );
			float	fLife = (float)nValue;
			fLife *= GameParam.GetScalePlayerGrowUp( 2 );
			return( UtilMath.ChangeInt( fLife ) );

		case 3:
			nValue += GameParam.GetAddPlayerGrowUp( 3 );
			float	fSkill = (float)nValue;
			fSkill *= GameParam.GetScalePlayerGrowUp( 3 );
			return( UtilMath.ChangeInt( fSkill ) );

		case 4:
			nValue += GameParam.GetAddPlayerGrowUp( 4 );
			float	fCritical = (float)nValue;
			// The critical type reads scale slot 5, the slot that AddParamSkillOpen writes for
			// grow ID 5.
			fCritical *= GameParam.GetScalePlayerGrowUp( 5 );
			return( UtilMath.ChangeInt( fCritical ) );
		}
		// Unknown types give 0, not the input value.
		return( 0 );
	}

	//------------------------------------
	// レベル計算
	public static int	CalcLevelPlayer
	( int	nType,
	  int	nValue )
	{
		int	nPlayerID = GameParam.GetActionPlayerID();
		int	nLevel = GameParam.GetActionPlayerLevel();

		// Uses the acting player's ID and current level from GameParam.
		return( CalcLevelParam( nType, nValue, nPlayerID, nLevel ) );
	}

	//------------------------------------
	// レベル計算
	public static int	CalcLevelParam
	( int	nType,
	  int	nValue,
	  int	nPlayerID,
	  int	nLevel )
	{
		CharaData	cInstance = s_cInstance;
		// Gives 0, not the input value, when the instance or the player's row is missing, which
		// discards the base stat.
		if( cInstance == null ){ return( 0 ); }
		if( cInstance.m_cPlayerDB == null ){ return( 0 ); }

		CharaPlayerData	cData = cInstance.m_cPlayerDB.GetPlayerData( nPlayerID );
		if( cData == null ){ return( 0 ); }

		float	fLevel01 = (float)( nLevel-1 );
		float	fLevel00 = 99.0f;
		// The bonus grows linearly from level 1 (rate 0) to level 100 (rate 1), and levels outside
		// that range are clamped.
		float	fRate = ( fLevel01 / fLevel00 );
		if( fRate < 0.0f ){ fRate = 0.0f; }
		else if( fRate > 1.0f ){ fRate = 1.0f; }

		switch( nType )
		{
		case 0://Attack
			float	fAttack = cData.GetAttackLevelMax();
			// レベルでかき増し
			fAttack *= fRate;
			// The bonus is truncated toward zero. At level 50 with an attack level max of 200, the
			// rate 49/99 gives 98.99, which adds 98.
			nValue += (int)fAttack;
			return( nValue );

		case 1://Defense
			float	fDefense = cData.GetDefenseLevelMax();
			// レベルでかき増し
			fDefense *= fRate;
			nValue += (int)fDefense;
			return( nValue );

		case 2://Life
			float	fLife = cData.GetLifeLevelMax();
			// レベルでかき増し
			fLife *= fRate;
			nValue += (int)fLife;
			return( nValue );

		case 3://Skill
			float	fSkill = cData.GetSkillLevelMax();
			// レベルでかき増し
			fSkill *= fRate;
			nValue += (int)fSkill;
			return( nValue );

		case 4://Critical
			float	fCritical = cData.GetCriticalLevelMax();
			// レベルでかき増し
			fCritical *= fRate;

			nValue += (int)fCritical;
			return( nValue );
		}
		return( 0 );
	}

	//------------------------------------
	// 属性テーブルデータロード
	private bool	LoadAttrData()
	{
		TextAsset	cTxt;

		// 属性データ
		cTxt = Resources.Load( "Chara/Data/chara_attr_db",
							   typeof(TextAsset) ) as TextAsset;
		if( cTxt )
		{
			bool	bRet = m_cAttrDB.LoadData( cTxt.text );
			if( bRet == false )
			{
				Debug.Log( "m_cAttrDB.LoadData() : Error!!" );
				return( bRet );
			}
		}

		return( true );
	}

	//------------------------------------
	// 属性データ取得
	public static CharaAttrData		GetAttrData( int nAttrID )
	{
		if( s_cInstance != null && s_cInstance.m_cAttrDB != null )
		{
			return( s_cInstance.m_cAttrDB.GetAttrData( nAttrID ) );
		}

		return( null );
	}

	//------------------------------------
	// 属性名取得
	public static string	GetAttrName( int nAttr )
	{
		EGAMETEXT	eTextID = EGAMETEXT.ATTR_NO;
		CharaAttrData	cAttrData = CharaData.GetAttrData( nAttr );
		if( cAttrData != null )
		{
			// The attribute's name ID is used directly as a text ID; without attribute data the
			// ATTR_NO text is used.
			eTextID = (EGAMETEXT)( cAttrData.GetNameID() );
		}

		return( GameText.EasyGetText( eTextID ) );
	}

	//------------------------------------
	// オスレ関数：キャラ名取得
	public static string	EasyGetCharaName( int nCharaID )
	{
		// The same placeholder is returned when there is no instance and when the ID has no
		// parameter row.
		if( s_cInstance == null ){ return( "[ERROR_CHARA]" ); }
		return( s_cInstance.GetCharaName( nCharaID ) );
	}

	//------------------------------------
	// キャラ名取得
	public string	GetCharaName( int nCharaID )
	{
		CharaParamData	cTable = GetCharaParam( nCharaID );
		if( cTable == null ){ return( "[ERROR_CHARA]" ); }
		return( cTable.GetName() );
	}

	//------------------------------------
	// プロフィール取得
	public static string	GetProfileText( CharaParamData	cParam )
	{
		if( cParam == null ){ return( null ); }
		CharaData	cInstance = s_cInstance;
		if( cInstance == null ){ return( null ); }
		if( cInstance.m_cPlayerDB == null ){ return( null ); }
		// The profile text is reached through the row's player ID, not the character ID.
		CharaPlayerData	cPlayer = cInstance.m_cPlayerDB.GetPlayerData( cParam.GetPlayerID() );
		if( cPlayer == null ){ return( null ); }

		int	nTextID = cPlayer.GetProfileTextID();
		return( GameText.EasyGetText( (EGAMETEXT)nTextID ) );
	}

	//------------------------------------
	// アクティブスキルテキスト取得
	public static string	GetActiveSkillText
	( CharaParamData	cParam,
	  int		nNo )
	{
		if( cParam == null ){ return( null ); }
		CharaData	cInstance = s_cInstance;
		if( cInstance == null ){ return( null ); }
		if( cInstance.m_cPlayerDB == null ){ return( null ); }
		CharaPlayerData	cPlayer = cInstance.m_cPlayerDB.GetPlayerData( cParam.GetPlayerID() );
		if( cPlayer == null ){ return( null ); }

		// 0 selects the first active skill text; any other number gives the second.
		if( nNo == 0 )
		{
			int	nTextID = cPlayer.GetActiveSkill01TextID();
			return( GameText.EasyGetText( (EGAMETEXT)nTextID ) );
		}

		int	nTextID02 = cPlayer.GetActiveSkill02TextID();
		return( GameText.EasyGetText( (EGAMETEXT)nTextID02 ) );
	}
}
