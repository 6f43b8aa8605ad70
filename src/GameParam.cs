using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameParam
{
	// パラメーター一時的なデータ
	private static GameParamTemp s_cGameParamTemp = new GameParamTemp();

	// アクションゲーム独自データ
	private static ActionLcld   s_cActionLcld   = new ActionLcld();
	private static SushiStallLcld s_cSushiStall = new SushiStallLcld();

	// リザルトゲーム独自データ
	private static ResultLcld   s_cResult       = new ResultLcld();

	// オプションデータ
	private static OptionLcld s_cOptionLcld     = new OptionLcld();

	// 所持パーツドe-ta
	private static StoreLcld s_cStore           = new StoreLcld();

	// 敵図鑑登録データ
	private static List<EnemyCollectionRegistInfo> s_EnemyCollectionRegistInfoList = new List<EnemyCollectionRegistInfo>();
	// 寿司図鑑登録データ
	private static List<SushiCollectionRegistInfo> s_SushiCollectionRegistInfoList = new List<SushiCollectionRegistInfo>();
	// 敵図鑑登録時確認データリスト最大数
	private static int s_EnemyCollectionRegistCheckListMax = 0;
	// 敵図鑑登録時確認データリスト現在登録数
	private static int s_EnemyCollectionRegistCheckListNum = 0;
	// 敵図鑑登録時確認データリスト
	private static int[] s_EnemyCollectionRegistCheckList = null;

	// 寿司図鑑登録時確認データリスト最大数
	private static int s_SushiCollectionRegistCheckListMax = 0;
	// 寿司図鑑登録時確認データリスト現在登録数
	private static int s_SushiCollectionRegistCheckListNum = 0;
	// 寿司図鑑登録時確認データリスト
	private static int[] s_SushiCollectionRegistCheckList = null;


	private static UserSystemUsrd     s_cUserSystem        = new UserSystemUsrd();
	private static ServerTimeControl  s_cServerTimeControl = new ServerTimeControl();
	private static UserBasicUsrd      s_cUserBasic         = new UserBasicUsrd();
	
	private static Dictionary<string, CharacterUsrd> s_cCharacters  = new Dictionary<string, CharacterUsrd>();
	private static Dictionary<string, WeaponBallUsrd> s_cWeaponBalls = new Dictionary<string, WeaponBallUsrd>();
	private static Dictionary<string, SkillItemUsrd> s_cSkillItems  = new Dictionary<string, SkillItemUsrd>();
	
	private static StallStatusUsrd    s_cStallStatus       = new StallStatusUsrd();
	private static StallCustomUsrd    s_cStallCustom       = new StallCustomUsrd();
	private static Dictionary<string, StallWeaponUsrd> s_cStallWeapons = new Dictionary<string, StallWeaponUsrd>();
	
	private static QuestProgressUsrd  s_QuestProgress      = new QuestProgressUsrd();
	private static Dictionary<string, PresentBoxUsrd> s_cPresentBox = new Dictionary<string, PresentBoxUsrd>();
	private static EventInfoUsrd      s_cEventInfoUsrd     = new EventInfoUsrd();
	private static SushiCollectionUsrd s_cSushiCollectionUsrd = new SushiCollectionUsrd();
	private static EnemyCollectionUsrd s_cEnemyCollectionUsrd = new EnemyCollectionUsrd();
	private static InfomationUsrd[] s_cInfomationUsrd        = new InfomationUsrd[0];
#region パラメータ

	/// <summary>
	/// KiiUserID取得
	/// </summary>
	/// <returns>The key user I.</returns>
	public static string GetKiiUserID()
	{
		return KiiUtil.GetKiiUserID();
	}

	/// <summary>
	/// 敵図鑑登録データ取得
	/// </summary>
	/// <returns>The enemy collection regist info list.</returns>
	public static List<EnemyCollectionRegistInfo> GetEnemyCollectionRegistInfoList()
	{
		return s_EnemyCollectionRegistInfoList;
	}

	/// <summary>
	/// 寿司図鑑登録データ取得
	/// </summary>
	/// <returns>The sushi collection regist info list.</returns>
	public static List<SushiCollectionRegistInfo> GetSushiCollectionRegistInfoList()
	{
		return s_SushiCollectionRegistInfoList;
	}

	/// <summary>
	/// 敵図鑑登録データ設定
	/// </summary>
	/// <param name="cList">C list.</param>
	public static void SetEnemyCollectionRegistInfoList( List<EnemyCollectionRegistInfo> cList )
	{
		// Stores the caller's list itself. Later changes by the caller show up here, and a null
		// argument is kept as null.
		s_EnemyCollectionRegistInfoList = cList;
	}

	/// <summary>
	/// 寿司図鑑登録データ設定
	/// </summary>
	/// <param name="cList">C list.</param>
	public static void SetSushiCollectionRegistInfoList( List<SushiCollectionRegistInfo> cList )
	{
		// Keeps the caller's list reference. A null argument makes the getter return null.
		s_SushiCollectionRegistInfoList = cList;
	}

	/// <summary>
	/// 敵図鑑登録時確認データリストのリセット
	/// </summary>
	public static void ResetEnemyCollectionRegistCheckList()
	{
		// Only the count is reset. The array keeps its old values, which are ignored below the new
		// count.
		s_EnemyCollectionRegistCheckListNum = 0;
	}
	
	/// <summary>
	/// 敵図鑑登録時確認データリストの登録数を取得する
	/// </summary>
	/// <returns>The enemy collection regist check list.</returns>
	public static int GetEnemyCollectionRegistCheckListNum()
	{
		return s_EnemyCollectionRegistCheckListNum;
	}

	/// <summary>
	/// 敵図鑑登録時確認データリストにデータを登録する
	/// </summary>
	/// <param name="nCollectionID">Abnner ID.</param>
	public static void AddEnemyCollectionRegistCheckList( int nCollectionID )
	{
		// The check array is built lazily on first use. If the enemy DB reports no entries,
		// nothing is recorded and creation is tried again on the next call.
		int i = 0;
		if ( s_EnemyCollectionRegistCheckList == null )
		{
			s_EnemyCollectionRegistCheckList = CreateEnemyCollectionRegistCheckList();
			if ( s_EnemyCollectionRegistCheckList == null )
			{
				return;
			}
		}

		// 重複チェック
		for (i = 0; i < s_EnemyCollectionRegistCheckListNum; i++)
		{
			if ( s_EnemyCollectionRegistCheckList[i] == nCollectionID )
			{
				// 重複があった
				return;
			}
		}

		// IDs outside 0..max-1 are dropped. Because entries are unique and in that range, the
		// count can never pass the array length.
		if( 0 <= nCollectionID && nCollectionID < s_EnemyCollectionRegistCheckListMax )
		{
			s_EnemyCollectionRegistCheckList[ s_EnemyCollectionRegistCheckListNum ] = nCollectionID;
			s_EnemyCollectionRegistCheckListNum++;
		}
	}

	/// <summary>
	/// 敵図鑑登録時確認データリストを参照する
	/// </summary>
	/// <returns>The enemy collection regist check list.</returns>
	public static int[] GetEnemyCollectionRegistCheckList()
	{
		// May return null when the enemy DB is empty. Entries at or past the current count hold
		// stale or zero values, so read only up to GetEnemyCollectionRegistCheckListNum.
		if ( s_EnemyCollectionRegistCheckList == null )
		{
			s_EnemyCollectionRegistCheckList = CreateEnemyCollectionRegistCheckList();
			if ( s_EnemyCollectionRegistCheckList == null )
			{
				return null;
			}
		}

		return s_EnemyCollectionRegistCheckList;
	}

	/// <summary>
	/// 敵図鑑登録時確認データリストを作成する
	/// </summary>
	/// <returns>敵図鑑登録確認データリストのアドレス</returns>
	static int[] CreateEnemyCollectionRegistCheckList()
	{
		// Creating the array resets the count. Its size is the enemy DB entry count at creation
		// time, and later DB changes do not resize it.
		s_EnemyCollectionRegistCheckListNum = 0;
		s_EnemyCollectionRegistCheckListMax = CollectionEnemyDB.GetInfoNum();
		// A zero or negative count leaves the list null, so callers of the getter must handle
		// null.
		if( s_EnemyCollectionRegistCheckListMax <= 0 )
		{
			return null;
		}

		return new int[ s_EnemyCollectionRegistCheckListMax ];
	}


	/// <summary>
	/// 寿司図鑑登録時確認データリストのリセット
	/// </summary>
	public static void ResetSushiCollectionRegistCheckList()
	{
		// Only the count is reset. Old array values stay but are ignored below the count.
		s_SushiCollectionRegistCheckListNum = 0;
	}
	
	/// <summary>
	/// 寿司図鑑登録時確認データリストの登録数を取得する
	/// </summary>
	/// <returns>The Sushi collection regist check list.</returns>
	public static int GetSushiCollectionRegistCheckListNum()
	{
		return s_SushiCollectionRegistCheckListNum;
	}

	/// <summary>
	/// 寿司図鑑登録時確認データリストにデータを登録する
	/// </summary>
	/// <param name="nCollectionID">Abnner ID.</param>
	public static void AddSushiCollectionRegistCheckList( int nCollectionID )
	{
		int i = 0;
		// Built lazily, sized from the sushi DB. If that DB is empty, nothing is stored.
		if ( s_SushiCollectionRegistCheckList == null )
		{
			s_SushiCollectionRegistCheckList = CreateSushiCollectionRegistCheckList();
			if ( s_SushiCollectionRegistCheckList == null )
			{
				return;
			}
		}

		// 重複チェック
		for ( i = 0; i < s_SushiCollectionRegistCheckListNum; i++)
		{
			if ( s_SushiCollectionRegistCheckList[i] == nCollectionID )
			{
				// 重複があった
				return;
			}
		}

		// Out-of-range IDs are dropped. The array size equals the DB count, so unique in-range IDs
		// always fit.
		if( 0 <= nCollectionID && nCollectionID < s_SushiCollectionRegistCheckListMax )
		{
			s_SushiCollectionRegistCheckList[ s_SushiCollectionRegistCheckListNum ] = nCollectionID;
			s_SushiCollectionRegistCheckListNum++;
		}
	}

	/// <summary>
	/// 寿司図鑑登録時確認データリストを参照する
	/// </summary>
	/// <returns>The Sushi collection regist check list.</returns>
	public static int[] GetSushiCollectionRegistCheckList()
	{
		// Returns null when the sushi DB reports no entries.
		if ( s_SushiCollectionRegistCheckList == null )
		{
			s_SushiCollectionRegistCheckList = CreateSushiCollectionRegistCheckList();
			if ( s_SushiCollectionRegistCheckList == null )
			{
				return null;
			}
		}
		
		return s_SushiCollectionRegistCheckList;
	}

	/// <summary>
	/// 寿司図鑑登録時確認データリストを作成する
	/// </summary>
	/// <returns>寿司図鑑登録確認データリストのアドレス</returns>
	static int[] CreateSushiCollectionRegistCheckList()
	{
		// Resets the count along with the new array. Size is fixed from the DB count at this
		// moment.
		s_SushiCollectionRegistCheckListNum = 0;
		s_SushiCollectionRegistCheckListMax = CollectionSushiDB.GetInfoNum();
		if( s_SushiCollectionRegistCheckListMax <= 0 )
		{
			return null;
		}
		
		return new int[ s_SushiCollectionRegistCheckListMax ];
	}

	/// <summary>
	/// パラメータ初期化処理
	/// </summary>
	public static void InitParam()
	{
		// User system data is initialised first, before any run state.
		InitUserData();

		for (int i = 0; i < 64; i++)
		{
			// The kill records and both food arrays are allocated here before InitAction runs.
			// InitAction writes through m_cGetFood[i] without a null check.
			s_cResult.m_cKillChara[i] = new ResultKillChara();
		}

		s_cActionLcld.m_nPauseMenuEnable = 1;
		s_cActionLcld.m_nGetFoodNum = 0;
		s_cActionLcld.m_nGetFoodHistoryNum = 0;
		for (int i = 0; i < 512; i++)
		{
			s_cActionLcld.m_cGetFood[i] = new ActionFood();
			s_cActionLcld.m_cGetFoodHistory[i] = new ActionFood();
		}

		InitAction();

		// Only the counts are cleared. The check arrays, if already made, are kept and overwritten
		// from index 0.
		ResetEnemyCollectionRegistCheckList();	// 敵図鑑登録確認リストのクリア
		ResetSushiCollectionRegistCheckList();	// 寿司図鑑登録確認リストのクリア
	}
#region Kiiパラメーター

	/// <summary>
	/// Kiiログインユーザーネームを取得
	/// </summary>
	/// <returns>The kii login name.</returns>
	public static string GetKiiLoginName()
	{
		return s_cGameParamTemp.m_KiiLoginName;
	}

	/// <summary>
	/// Kiiログインユーザーネームを設定
	/// </summary>
	/// <param name="kiiLoginName">Kii login name.</param>
	public static void SetKiiLoginName (string kiiLoginName)
	{
		s_cGameParamTemp.m_KiiLoginName = kiiLoginName;
	}
	
	/// <summary>
	/// Kiiユーザーパスワード
	/// </summary>
	/// <returns>The kii password.</returns>
	public static string GetKiiPassword()
	{
		return s_cGameParamTemp.m_KiiPassword;
	}
	
	/// <summary>
	/// Kiiユーザーパスワードをセット
	/// </summary>
	/// <param name="kiiPassword">Kii password.</param>
	public static void SetKiiPassword (string kiiPassword)
	{
		s_cGameParamTemp.m_KiiPassword = kiiPassword;
	}

	/// <summary>
	/// デバイスID取得
	/// </summary>
	/// <returns>The device I.</returns>
	public static string GetDeviceID()
	{
		return s_cGameParamTemp.m_DeviceID;
	}

	/// <summary>
	/// デバイスID設定
	/// </summary>
	/// <param name="deviceID">Device I.</param>
	public static void SetDeviceID (string deviceID)
	{
		s_cGameParamTemp.m_DeviceID = deviceID;
	}

	/// <summary>
	/// ログイン時間取得
	/// </summary>
	/// <returns>The login date.</returns>
	public static DateTime GetLoginDate()
	{
		return s_cGameParamTemp.m_LoginDate;
	}

	/// <summary>
	/// ログイン時間設定
	/// </summary>
	/// <param name="loginDate">Login date.</param>
	public static void SetLoginDate (DateTime loginDate)
	{
		s_cGameParamTemp.m_LoginDate = loginDate;
	}
#endregion
#region UserSystemデータ(非同期でも処理が行われる)

	/// <summary>
	/// 前回最後に遊んでいた惑星IDの取得
	/// </summary>
	/// <returns>The play planet I.</returns>
	public static int GetLocalLastPlayPlanetID()
	{
		return s_cUserSystem.m_nLastPlayPlanetID;
	}
	
	/// <summary>
	/// 前回最後に遊んでいた惑星IDのセット
	/// </summary>
	/// <param name="planetID">Planet I.</param>
	public static void SetLocalLastPlayPlanetID (int planetID)
	{
		s_cUserSystem.m_nLastPlayPlanetID = planetID;
	}
	
	/// <summary>
	/// レビュー騒動回数取得
	/// </summary>
	/// <returns>The local review number.</returns>
	public static int GetLocalReviewNum()
	{
		return s_cUserSystem.m_nReviewNum;
	}
	
	/// <summary>
	/// レビュー騒動回数セット
	/// </summary>
	/// <param name="nNum">N number.</param>
	public static void SetLocalReviewNum (int nNum)
	{
		s_cUserSystem.m_nReviewNum= nNum;
	}

	/// <summary>
	/// 日を跨いだかどうか
	/// </summary>
	/// <returns><c>true</c>, if next day was ised, <c>false</c> otherwise.</returns>
	public static bool IsNextDay()
	{
		// Both the server time and the login time are moved forward nine hours before their
		// calendar dates are compared, so the day boundary falls at that shifted midnight.
		if (GetServerTimeDate().AddHours(9).Date > GetLoginDate().AddHours(9).Date) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// ログインボーナスダイアログを表示するか
	/// </summary>
	/// <returns><c>true</c>, if login bonus dialog was gotten, <c>false</c> otherwise.</returns>
	public static bool GetLoginBonusDialog()
	{
		return s_cGameParamTemp.m_bLoginBonusDialog;
	}
	
	/// <summary>
	/// ログインボーナスダイアログを表示するかセット
	/// </summary>
	/// <param name="bTrue">If set to <c>true</c> b true.</param>
	public static void SetLoginBonusDialog (bool bTrue)
	{
		s_cGameParamTemp.m_bLoginBonusDialog = bTrue;
	}
#endregion
#region アクション


	/// <summary>
	/// アクション初期化
	/// </summary>
	public static void InitAction()
	{
		// Run defaults: location IDs all 1, a 30-second wave timer, and 20 food needed to clear.
		s_cActionLcld.m_nPlanetID = 1;
		s_cActionLcld.m_nDungeonID = 1;
		s_cActionLcld.m_nFloorID = 1;
		s_cActionLcld.m_nStageID = 1;
		s_cActionLcld.m_nDropDifficulty = 0;
		s_cActionLcld.m_nPauseMenu = 0;
		s_cActionLcld.m_nRetry = 0;
		s_cActionLcld.m_nRetire = 0;
		s_cActionLcld.m_fWaveTimer = 30.0f;
		s_cActionLcld.m_fWaveTimerMax = 30.0f;
		s_cActionLcld.m_nGetFoodNum = 0;
		s_cActionLcld.m_nGetFoodHistoryNum = 0;
		s_cActionLcld.m_nClearFoodNum = 20;
		
		s_cActionLcld.m_bFinalWaveExec = false;
		
		s_cActionLcld.m_nBoostUseFlags = 0;
		s_cActionLcld.m_eGameMode = EACTION_GAME_MODE.NORMAL;

		
		// Both skill gauges and the dodge gauge start full, so skills are usable at once.
		for (int i = 0; i < 2; i++){
			s_cActionLcld.m_fSkillGauge[i] = 1.0f;
		}
		s_cActionLcld.m_fDodgeGauge = 1.0f;

		// Three soldier types, each starting at level 1 with no experience.
		for ( int i = 0; i < 3; i++ ){
			s_cActionLcld.m_nSoldierLvl[i] = 1;
			s_cActionLcld.m_nSoldierExp[i] = 0;
		}



		for (int i = 0; i < 512; i++) {
			// Only field values are reset. This relies on InitParam having created every slot
			// first.
			s_cActionLcld.m_cGetFood[i].m_nID = 0;
			s_cActionLcld.m_cGetFood[i].m_nNum = 0;
			s_cActionLcld.m_cGetFood[i].m_bBossDrop = false;
		}

		
		// The growth tables are reset before the player entity is built.
		InitPlayerGrowUp();
		InitWeaponGrowUp();

		// The player entity and its weapon are built from the currently selected character.
		StartActivePlayerEntity();

		// 寿司屋台ゲームデータ
		InitSushiStall();


		// リザルト
		InitResult();
	}
	
	/// <summary>
	/// アクション開始
	/// </summary>
	public static void StartAction()
	{
		// The entity is rebuilt at each run start, so a character change between runs takes
		// effect.
		StartActivePlayerEntity();

		// 寿司屋台ゲームデータ
		// リトライ
		SetRetryFlag(false);
		// リタイア
		SetRetireFlag(false);

		// HP設定
		if (s_cSushiStall != null) {
			// Stall life is looked up from the stall life bonus in the stall status, replacing the
			// fixed 6000 set in InitSushiStall.
			s_cSushiStall.m_nLifeMax = SushiStallDBManager.GetLife(GameParam.GetStallLife());
			s_cSushiStall.m_nLife = s_cSushiStall.m_nLifeMax;

			// 売りあげ関連
			s_cSushiStall.m_nGetFoodNum = 0;
			for (int i = 0; i < 512; i++) {
				// Slots are cleared in place. A null slot is skipped rather than recreated.
				if (s_cSushiStall.m_cGetFood[i] != null) {
					s_cSushiStall.m_cGetFood[i].m_nID = 0;
					s_cSushiStall.m_cGetFood[i].m_nNum = 0;
					s_cSushiStall.m_cGetFood[i].m_bBossDrop = false;
				}
			}
			s_cSushiStall.m_bDamageInfo = false;
		}

		for (int i = 0; i < 2; i++){
			s_cActionLcld.m_fSkillGauge[i] = 1.0f;
		}
		s_cActionLcld.m_fDodgeGauge = 1.0f;
		
		
		// The wave timer refills to its current maximum, which SetWaveTimerMax may have changed
		// since InitAction.
		s_cActionLcld.m_fWaveTimer = s_cActionLcld.m_fWaveTimerMax;
		ResetActionFood();
		
		s_cActionLcld.m_bFinalWaveExec = false;

		//回復アイテムリストの初期化
		for ( int i = 0 ; i < s_cActionLcld.m_anHealItemList.Length; i++ )
		{
			s_cActionLcld.m_anHealItemList[ i ] = 0;
		}
		s_cActionLcld.m_nHealItemListNum = 0;

		// The heal item UI is refreshed after the list is emptied, so it shows only the stall's
		// heal count.
		BattleUIManager.ShowHealItemCount( GetHealItemUINum() );
	}

	/// <summary>
	/// アクション終了
	/// </summary>
	public static void ActionEnd()
	{
		// Run end returns to normal mode and clears boost use, so the next run starts without
		// either.
		SetActionGameMode( EACTION_GAME_MODE.NORMAL );


		//ブーストアイテム使用状況初期化
		InitBoostItemUse();

		//回復アイテムリストの初期化
		for ( int i = 0 ; i < s_cActionLcld.m_anHealItemList.Length; i++ )
		{
			s_cActionLcld.m_anHealItemList[ i ] = 0;
		}
		s_cActionLcld.m_nHealItemListNum = 0;
	}
	
	/// <summary>
	/// アクションパラメータ参照
	/// </summary>
	public static ActionLcld GetActionLcld()
	{
		return s_cActionLcld;
	}

#region プレイヤー
	public static void StartActivePlayerEntity()
	{
		if (s_cActionLcld != null) {
			string currCharaID = GameParam.GetCurrentCharacter();
			CharacterUsrd charaData = GetCharacter (currCharaID);
			if (charaData != null) {
				// The entity comes from the selected character's saved data.
				s_cActionLcld.m_cPlayerEntity = GameParamUtil.GetCharaEntity(charaData );
			} else {
				// キャラの持ち物が確保されていないなら変わりのCharaEntityで解決する。
				charaData = new CharacterUsrd();
				charaData.ID = "ch_1";
				charaData.characterID = 1;
				charaData.level = 1;
				SetCharacter(charaData);
				s_cActionLcld.m_cPlayerEntity = GameParamUtil.GetCharaEntity(charaData );
			}
			
			// The weapon is rebuilt every time the entity is, so it always follows the character's
			// equipped weapon ID.
			SetupPlayerWeaponData();
		}
	}
	
	public static void SetupPlayerWeaponData()
	{
		if ( s_cActionLcld.m_cPlayerEntity != null )
		{
			CharaPlayerData cPlayer = CharaData.EasyGetPlayerData( s_cActionLcld.m_cPlayerEntity.m_cCharaParam );
			if ( cPlayer != null )
			{	
				int nID = cPlayer.GetWeaponID(); //装備中の武器IDを取得

				// A new WeaponData is made each time. References kept from an earlier call still
				// point to the old weapon.
				s_cActionLcld.m_cPlayerWeapon = new WeaponData();
				WeaponManager.SetupPlayerWeaponData( nID, s_cActionLcld.m_cPlayerWeapon );
			}
		}
	}
	
	/// <summary>
	/// プレイヤーキャラクターパラメータ参照
	/// </summary>
	public static CharaEntity GetActivePlayerEntity()
	{ 
		if (s_cActionLcld != null) {
			return s_cActionLcld.m_cPlayerEntity;
		} else {
			return null;
		}
	}
	
	static public int GetActionPlayerID()
	{
		var cEntity = GetActivePlayerEntity();
		if ( cEntity != null ){
			return cEntity.m_nPlayerID;
		}
		return 0;
	}
	
	static public void SetActionPlayerID( int nID )
	{
	}
#endregion
#region 寿司屋台
	public static void InitSushiStall()
	{
		if (s_cSushiStall != null) {
			// The stall starts with 6000 life, 6 seats and 100 fuel. StartAction later replaces
			// life with the DB value.
			s_cSushiStall.m_nLife = 6000;
			s_cSushiStall.m_nLifeMax = 6000;
			// Weapon 1 is added to the owned list on every call, and the count grows until it
			// reaches 100.
			AddSushiStallWeaponStore( 1 );
			SetSushiStallColorStore( 0, true );
			s_cSushiStall.m_nSeatNum = 6;
			s_cSushiStall.m_nFuel = 100;
			s_cSushiStall.m_nCustomize = 0;
			
			s_cSushiStall.m_nGetFoodNum = 0;
			for (int i = 0; i < 512; i++) {
				// Sold food slots are allocated here, so StartAction can later reset them in
				// place.
				s_cSushiStall.m_cGetFood[i] = new ActionFood();
				if (s_cSushiStall.m_cGetFood[i] != null) {
					s_cSushiStall.m_cGetFood[i].m_nID = 0;
					s_cSushiStall.m_cGetFood[i].m_nNum = 0;
					s_cSushiStall.m_cGetFood[i].m_bBossDrop = false;
				}
			}
			s_cSushiStall.m_bDamageInfo = false;
		}
	}

	
	public static int GetActionPlayerLife()
	{
		var cPlayer = CharaManager.GetPlayerChara();
		if ( cPlayer != null ){
			return cPlayer.GetLife();
		}
		return 0;
	}
	
	public static int GetActionPlayerAttack()
	{
		return CharaData.CalcPlayerAttack();
	}
	
	public static int GetActionPlayerDefense()
	{
		return CharaData.CalcPlayerDefense();
	}
	
	public static int GetActionPlayerLifeMax()
	{
		return CharaData.CalcPlayerLifeMax();
	}

	public static int GetActionPlayerSkillPower()
	{
		return CharaData.CalcPlayerSkillPower();
	}
	
	public static int GetActionPlayerCritical()
	{
		return CharaData.CalcPlayerCritical();
	}
	
	public static int GetActionPlayerLevel()
	{
		var cEntity = GetActivePlayerEntity();
		if ( cEntity != null ){
			return cEntity.m_nLevel;
		}
		return 0;
	}

	public static void SetActionPlayerLevel( int nLevel=0 )
	{
		var cEntity = GetActivePlayerEntity();
		if ( cEntity != null ){
			cEntity.m_nLevel = nLevel;
		}
	}

	public static int GetActionPlayerLevelCap()
	{
		var cEntity = GetActivePlayerEntity();
		if (cEntity != null && cEntity.m_cCharaUsrd != null) {
			return cEntity.m_cCharaUsrd.levelCap;
		}
		// Without a player entity or saved character data, the level cap reads as 50.
		return 50;
	}

	public static int GetActionPlayerExp()
	{
		var cEntity = GetActivePlayerEntity();
		if ( cEntity != null ){
			return cEntity.m_nExp;
		}
		return 0;
	}

	public static void SetActionPlayerExp( int nExp=0 )
	{
		var cEntity = GetActivePlayerEntity();
		if ( cEntity != null ){
			cEntity.m_nExp = nExp;
		}
	}

	public static WeaponData GetActionPlayerWeapon()
	{
		if (s_cActionLcld != null) {
			return s_cActionLcld.m_cPlayerWeapon;
		} else {
			// The default weapon is used only when the action data object itself is missing.
			return WeaponManager.s_sDefaultWeaponData;
		}
	}

	public static int GetActionPlayerWeaponID()
	{
		WeaponData cData = GetActionPlayerWeapon();
		if ( cData != null ){
			return cData.GetID();
		}
		// -1 means no weapon. The name lookup below checks for a value of at least 0 for this
		// reason.
		return -1;
	}
	
	public static int GetActionPlayerWeaponAttr()
	{
		WeaponData cData = GetActionPlayerWeapon();
		if ( cData != null ){
			return cData.GetAttributes();
		}
		return 0;
	}
	
	public static string GetActionPlayerWeaponName()
	{
		int nID = GetActionPlayerWeaponID();
		if ( nID >= 0 ){
			WeaponDB dbWeapon = WeaponManager.EasyGetWeaponDB( nID );
			if ( dbWeapon != null ){
				return dbWeapon.GetName();
			}
		}
		// Null when there is no weapon or its DB entry is missing.
		return null;
	}
	
	public static int GetActionPlanetID()
	{
		return s_cActionLcld.m_nPlanetID;
	}
	
	public static void SetActionPlanetID( int nID )
	{
		s_cActionLcld.m_nPlanetID = nID;
	}

	public static int GetActionDropDifficulty()
	{
		return s_cActionLcld.m_nDropDifficulty;
	}
	
	public static void SetActionDropDifficulty( int nID )
	{
		s_cActionLcld.m_nDropDifficulty = nID;
	}

	public static bool GetSushiStallFlag()
	{
		return (s_cActionLcld.m_nSushiStall == 0) ? false : true;
	}

	public static void SetSushiStallFlag( bool bFlag )
	{
		s_cActionLcld.m_nSushiStall = (( bFlag ) ? (1) : (0));
	}

	public static bool GetPauseFlag()
	{
		// The game counts as paused if any of the three sources is set: menu, event or debug.
		if( s_cActionLcld.m_nPauseMenu != 0 )
		{
			return true;
		}

		if( s_cActionLcld.m_nEventPause != 0 )
		{
			return true;
		}

		if( s_cActionLcld.m_nDebugPause != 0 )
		{
			return true;
		}

		return false;
	}
	
	public static bool GetPauseMenuFlag()
	{
		return (s_cActionLcld.m_nPauseMenu == 0) ? false : true;
	}

	public static bool GetEventPauseFlag()
	{
		return (s_cActionLcld.m_nEventPause == 0) ? false : true;
	}

	public static void SetPauseMenuFlag( bool bFlag )
	{
		s_cActionLcld.m_nPauseMenu = bFlag ? 1 : 0;
		// Menu pause also switches the sound to its pause volume. Event and debug pauses do not.
		SoundManager.EasySetPauseVolume( bFlag );
	}

	public static void SetEventPauseFlag( bool bFlag )
	{
		s_cActionLcld.m_nEventPause = bFlag ? 1 : 0;
	}

	public static void SetDebugPauseFlag( bool bFlag )
	{
		s_cActionLcld.m_nDebugPause = bFlag ? 1 : 0;
	}

	public static bool GetPauseMenuEnable()
	{
		return (s_cActionLcld.m_nPauseMenuEnable == 0) ? false : true;
	}

	public static void SetPauseMenuEnable( bool bFlag )
	{
		s_cActionLcld.m_nPauseMenuEnable = (bFlag) ? 1 : 0;
	}
#endregion
#region 兵士

	public static bool GetRetryFlag()
	{
		return (s_cActionLcld.m_nRetry == 0) ? false : true;
	}

	public static bool GetRetireFlag()
	{
		return (s_cActionLcld.m_nRetire == 0) ? false : true;
	}
	
	public static void SetClearFoodNum( int nClearFoodNum )
	{
		s_cActionLcld.m_nClearFoodNum = nClearFoodNum;
	}
	
	public static int GetClearFoodNum()
	{
		return s_cActionLcld.m_nClearFoodNum;
	}

	public static void AddHealItemList( int nHealItemValue )
	{
		// Once the list is full, further heal items are dropped silently and the UI is not
		// refreshed.
		if( s_cActionLcld.m_nHealItemListNum < s_cActionLcld.m_anHealItemList.Length )
		{
			s_cActionLcld.m_anHealItemList[ s_cActionLcld.m_nHealItemListNum ] = nHealItemValue;
			s_cActionLcld.m_nHealItemListNum++;
			BattleUIManager.ShowHealItemCount( GetHealItemUINum() );
		}
	}

	public static int GetHealItemList( int nIndex )
	{
		// Indices past the filled count return 0 or a stale value. Use GetHealItemListNum for the
		// real count.
		if( nIndex < s_cActionLcld.m_anHealItemList.Length )
		{
			return s_cActionLcld.m_anHealItemList[ nIndex ];
		}

		return 0;
	}

	public static int GetHealItemListNum()
	{
		return s_cActionLcld.m_nHealItemListNum;
	}

	public static void ResetHealItemList()
	{
		// Only the filled part is cleared. Slots at or past the count are already 0 from earlier
		// resets.
		int nNum = s_cActionLcld.m_nHealItemListNum;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_anHealItemList[ i ] = 0;
		}
		s_cActionLcld.m_nHealItemListNum = 0;
		BattleUIManager.ShowHealItemCount( GetHealItemUINum() );
	}

	public static int GetHealItemUINum()
	{
		// The UI count adds the player's heal items to the stall's heal count.
		return s_cActionLcld.m_nHealItemListNum + CharaManager.GetSushiStallItemHealNum() ;
	}

	public static int SellFood( int nFoodID, bool bBossFlag = false )
	{
		ShopDatabaseManager cInst = ShopDatabaseManager.GetInstance();
		if ( cInst != null ) 
		{
			// Unknown food IDs sell for nothing and leave the results unchanged.
			var food = cInst.GetFood( nFoodID );
			if ( food != null )
			{
				// The returned price is the base price. A money boost doubles only the amount
				// added to the result.
				AddResultMoney( food.Price );
				AddResultSellFoodNum(1);
				SellResultFoodData( nFoodID, 1 );
				// In boss mode the UI shows boss food sold. Only sales flagged as boss drops add
				// to that count.
				if( IsActionGameModeBoss() )
				{
					if(bBossFlag)
					{
						AddResultSellBossFood(1);
					}
					BattleUIManager.ShowSellSushiCount( GetResultSellBossFoodNum() );
				}
				else
				{
					BattleUIManager.ShowSellSushiCount( GetResultSellFoodNum() );
				}
				return food.Price;
			}
		}
		return 0;
	}


	public static int GetResultPlayerFoodMoney()
	{
		ShopDatabaseManager cInst = ShopDatabaseManager.GetInstance();
		int getTotalMoney = 0;
		if ( cInst != null ) 
		{
			int foodTypeNum = s_cActionLcld.m_nGetFoodNum;
			for( int i = 0 ; i < foodTypeNum ; i++ )
			{
				if(s_cActionLcld.m_cGetFood[i] != null)
				{
					int foodID = s_cActionLcld.m_cGetFood[i].m_nID;
					var food = cInst.GetFood(foodID );
					if ( food != null )
					{
						int getMoney = food.Price * s_cActionLcld.m_cGetFood[i].m_nNum;
						// Each food type is worth a tenth of price times count, rounded down with
						// integer division. For example, price 150 with 3 taken gives 450 / 10 =
						// 45. A price-5 item taken once gives 0.
						getMoney /= 10;
						getTotalMoney += getMoney;
					}	
				}
			}
		}
		return getTotalMoney;
	}
	
	public static float GetWaveTimer()
	{
		return s_cActionLcld.m_fWaveTimer;
	}

	public static void SetWaveTimer( float fTime )
	{
		s_cActionLcld.m_fWaveTimer = fTime;
	}

	public static void UpdateWaveTimer()
	{
		// The timer counts down by the global frame delta and stops at 0.
		s_cActionLcld.m_fWaveTimer -= GlobalParam.s_DeltaTime;
		if ( s_cActionLcld.m_fWaveTimer < 0 ){
			s_cActionLcld.m_fWaveTimer = 0;
		}
	}

	public static float GetWaveTimerMax()
	{
		return s_cActionLcld.m_fWaveTimerMax;
	}

	public static void SetWaveTimerMax( float fTime )
	{
		s_cActionLcld.m_fWaveTimerMax = fTime;
	}

	public static void SetFinalWaveExec(bool bFlag)
	{
		s_cActionLcld.m_bFinalWaveExec = bFlag;
	}

	public static bool GetFinalWaveExec()
	{
		return s_cActionLcld.m_bFinalWaveExec;
	}

	public static int GetSoldierLvl( int nSoldierType )
	{
		// Only soldier types 0..2 exist. Other types read as level 1 and are never changed.
		if((nSoldierType >= 0) && (nSoldierType < 3)){
			return s_cActionLcld.m_nSoldierLvl[ nSoldierType ];
		}
		return 1;
	}
	static public bool AddSoldierExp( int nSoldierType, int nAddExp = 5 ){
		bool bLvup = false;
		if((nSoldierType >= 0) && (nSoldierType < 3)){
			s_cActionLcld.m_nSoldierExp[ nSoldierType ] += nAddExp;
			// Level-up needs 10 experience. Experience is reset to 0, not carried over: 8 + 5 = 13
			// raises the level and leaves 0, dropping the extra 3.
			if(s_cActionLcld.m_nSoldierExp[nSoldierType] >= 10){
				SoldierLevelUp(nSoldierType);
				bLvup = true;
			}
		}

		return bLvup;
	}

	public static void SoldierLevelUp( int nSoldierType ){
		if((nSoldierType >= 0) && (nSoldierType < 3)){
			s_cActionLcld.m_nSoldierExp[ nSoldierType ] = 0;
			s_cActionLcld.m_nSoldierLvl[ nSoldierType ] ++;
			// Soldier level is capped at 10. At the cap, experience still resets on each level-up
			// call.
			if(s_cActionLcld.m_nSoldierLvl[ nSoldierType ] > 10){
				s_cActionLcld.m_nSoldierLvl[ nSoldierType ] = 10;
			}
		}
		return;
	}


	public static void InitEnemyHouseLife( int nLife )
	{
		s_cActionLcld.m_nEnemyHouseLife = nLife;
		// Sets both current and maximum life. Use this before the add or subtract calls, which
		// clamp against the maximum.
		s_cActionLcld.m_nEnemyHouseLifeMax = nLife;
	}

	public static void SetEnemyHouseLife( int nLife )
	{
		s_cActionLcld.m_nEnemyHouseLife = nLife;
	}
	
	public static void AddEnemyHouseLife( int nAdd )
	{
		s_cActionLcld.m_nEnemyHouseLife += nAdd;
		// Adding is clamped to the maximum. Subtracting is clamped at 0 below.
		if( s_cActionLcld.m_nEnemyHouseLife >= s_cActionLcld.m_nEnemyHouseLifeMax )
		{
			s_cActionLcld.m_nEnemyHouseLife = s_cActionLcld.m_nEnemyHouseLifeMax;
		}
	}
	
	public static void SubEnemyHouseLife( int nSub )
	{
		s_cActionLcld.m_nEnemyHouseLife -= nSub;
		if( s_cActionLcld.m_nEnemyHouseLife < 0 )
		{
			s_cActionLcld.m_nEnemyHouseLife = 0;
		}
	}

	public static int GetEnemyHouseLife()
	{
		return s_cActionLcld.m_nEnemyHouseLife;
	}

	public static void SetEnemyHouseLifeMax( int nLife )
	{
		s_cActionLcld.m_nEnemyHouseLifeMax = nLife;
		// Lowering the maximum pulls current life down with it.
		if( s_cActionLcld.m_nEnemyHouseLife >= s_cActionLcld.m_nEnemyHouseLifeMax )
		{
			s_cActionLcld.m_nEnemyHouseLife = s_cActionLcld.m_nEnemyHouseLifeMax;
		}
	}

	public static int GetEnemyHouseLifeMax()
	{
		return s_cActionLcld.m_nEnemyHouseLifeMax;
	}



	/// <summary>
	/// 成長Update
	/// </summary>
	public static void InitPlayerGrowUp()
	{
		int nNum = 0;
		// Additive slots reset to 0. Multiplier, attribute and stop-condition slots reset to 1.0,
		// and flags reset to false.
		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_nAddParam.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_nAddParam[ i ] = 0;
		}

		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fScaleParam.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_fScaleParam[ i ] = 1.0f;
		}

		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_cScaleStart.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			// Real-time scale lists are replaced with empty ones, dropping every entry added
			// during the run.
			s_cActionLcld.m_cPlayerSkillGrow.m_cScaleStart[i] = new ActivePlayerScaleStartList();
		}

		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fAttrAttack.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_fAttrAttack[ i ] = 1.0f;
		}

		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fAttrDefense.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_fAttrDefense[ i ] = 1.0f;
		}
		
		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fStopCondition.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_fStopCondition[ i ] = 1.0f;
		}

		nNum = s_cActionLcld.m_cPlayerSkillGrow.m_bFlag.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_bFlag[ i ] = false;
		}
		
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillAttackUp = 1.0f;
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillDefenseUp = 1.0f;
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillSpeedUp = 1.0f;
		// Heal defaults to 0 because it is an amount. The other active skill values default to 1.0
		// because they are multipliers.
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillHeal = 0.0f;
	}
	
	/// <summary>
	/// プラス変動の取得
	/// </summary>
	/// <returns>The add grow up.</returns>
	/// <param name="nAddID">N add I.</param>
	public static int GetAddPlayerGrowUp( int nAddID )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_nAddParam.Length;
		// Out-of-range IDs read as 0, the neutral value for an addition.
		if( nAddID < nNum )
		{
			return s_cActionLcld.m_cPlayerSkillGrow.m_nAddParam[ nAddID ];
		}
		
		return 0;
	}
	
	/// <summary>
	/// プラス変動値の登録 加算処理
	/// </summary>
	/// <param name="nAddID">N add I.</param>
	/// <param name="nVal">N value.</param>
	public static void SetAddPlayerGrowUp( int nAddID, int nVal )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_nAddParam.Length;
		if( nAddID < nNum )
		{
			// Despite the name, this adds to the stored value. Calling it twice with 5 gives 10.
			s_cActionLcld.m_cPlayerSkillGrow.m_nAddParam[ nAddID ] += nVal;
		}
	}

	/// <summary>
	/// 乗算値の取得
	/// </summary>
	/// <returns>The scale grow up.</returns>
	/// <param name="nScaleID">N scale I.</param>
	public static float GetScalePlayerGrowUp( int nScaleID )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fScaleParam.Length;
		if( nScaleID < nNum )
		{
			return s_cActionLcld.m_cPlayerSkillGrow.m_fScaleParam[ nScaleID ];
		}
		
		// An out-of-range ID returns 1.0, so it leaves a product unchanged.
		return 1.0f;
	}
	
	/// <summary>
	/// 乗算値の登録 乗算処理
	/// </summary>
	/// <param name="nScaleID">N scale I.</param>
	/// <param name="fVal">F value.</param>
	public static void SetScalePlayerGrowUp( int nScaleID, float fVal )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fScaleParam.Length;
		if( nScaleID < nNum )
		{
			// This multiplies rather than replaces. Two calls with 2.0 give 4.0.
			s_cActionLcld.m_cPlayerSkillGrow.m_fScaleParam[ nScaleID ] *= fVal;
		}
	}

	/// <summary>
	/// 乗算値の更新
	/// </summary>
	/// <param name="nScaleID"></param>
	/// <param name="fVal"></param>
	/// <param name="nStart"></param>
	/// <param name="fStartVal"></param>
	public static void SetScalePlayerGrowUpRealTime( int nScaleID, float fVal, int nStart, float fStartVal )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_cScaleStart.Length;
		if( nScaleID < nNum )
		{
			// Each call adds another entry. Entries remain until InitPlayerGrowUp replaces the
			// lists.
			ActivePlayerScaleStart start = new ActivePlayerScaleStart();
			start.m_fValue = fVal;
			start.m_nStartID = nStart;
			start.m_fStartVal = fStartVal;
			s_cActionLcld.m_cPlayerSkillGrow.m_cScaleStart[ nScaleID ].m_lstData.Add( start );
		}
	}

	/// <summary>
	/// 乗算値の取得
	/// </summary>
	/// <returns>The scale grow up real time.</returns>
	/// <param name="nScaleID"></param>
	public static float GetScalePlayerGrowUpRealTime( int nScaleID, CharaBase cChara=null )
	{
		float fScale = 1.0f;
		
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_cScaleStart.Length;
		if( nScaleID < nNum )
		{
			// この変動の値を取得
			List< ActivePlayerScaleStart > listStart = s_cActionLcld.m_cPlayerSkillGrow.m_cScaleStart[ nScaleID ].m_lstData;
			int nStartNum = listStart.Count;
			for( int i = 0 ; i < nStartNum ; i++ )
			{
				// 値調整
				float fVal = CharaData.GetSkillScaleStartValue( listStart[ i ], cChara );
				// Entries with start ID 2 are added to the running scale and all others multiply
				// it, so the result depends on list order. From 1.0, +0.2 then x1.5 gives 1.8, but
				// x1.5 then +0.2 gives 1.7.
				if( listStart[ i ].m_nStartID == 2 ){
					// 足算
					if( fVal != 0.0f ){
						fScale += fVal;
					}
				}else{
					// 掛け算
					if( fVal != 1.0f ){ // 掛け算でもデフォルト値
						fScale *= fVal;
					}
				}
			}
		}

		return fScale;
	}


	/// <summary>
	/// スキル アトリビュート攻撃倍化取得
	/// </summary>
	/// <returns>The attribute attack grow up.</returns>
	/// <param name="nAttrID">N attr I.</param>
	public static float GetAttributeAttackGrowUp( int nAttrID )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fAttrAttack.Length;
		if(nAttrID < nNum)
		{
			// Out-of-range attribute IDs return 0.0, not 1.0. A product using this value then
			// becomes 0.
			return s_cActionLcld.m_cPlayerSkillGrow.m_fAttrAttack[ nAttrID ];
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// 属性攻撃倍化設定
	/// </summary>
	/// <param name="nAttrID">N attribute I.</param>
	/// <param name="fValue">F value.</param>
	public static void		SetAttributeAttackGrowUp( int nAttrID, float fValue )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fAttrAttack.Length;
		if(nAttrID < nNum)
		{
			// Unlike the scale setters, this replaces the stored value.
			s_cActionLcld.m_cPlayerSkillGrow.m_fAttrAttack[nAttrID] = fValue;
		}
	}
	

	/// <summary>
	/// スキル アトリビュート防御倍化取得
	/// </summary>
	/// <returns>The attribute defense grow up.</returns>
	/// <param name="nAttrID">N attr I.</param>
	public static float GetAttributeDefenseGrowUp( int nAttrID )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fAttrDefense.Length;
		if(nAttrID < nNum)
		{
			return s_cActionLcld.m_cPlayerSkillGrow.m_fAttrDefense[ nAttrID ];
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// 属性防御倍化設定
	/// </summary>
	/// <param name="nAttrID">N attribute I.</param>
	/// <param name="fValue">F value.</param>
	public static void		SetAttributeDefenseGrowUp( int nAttrID, float fValue )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fAttrDefense.Length;
		if(nAttrID < nNum)
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_fAttrDefense[nAttrID] = fValue;
		}
	}

	/// <summary>
	/// スキル 硬直倍率取得
	/// </summary>
	/// <returns>The stop condition grow up.</returns>
	/// <param name="nBuffID">N buff I.</param>
	public static float GetStopConditionGrowUp( int nConditionID )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fStopCondition.Length;
		if(nConditionID < nNum)
		{
			// Out-of-range IDs also return 0.0 here.
			return s_cActionLcld.m_cPlayerSkillGrow.m_fStopCondition[ nConditionID ];
		}
		
		return 0.0f;
	}
	
	
	/// <summary>
	/// 硬直倍率設定
	/// </summary>
	/// <param name="nConditionID">N buff I.</param>
	/// <param name="fValue">F value.</param>
	public static void		SetStopConditionGrowUp( int nConditionID, float fValue )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_fStopCondition.Length;
		if(nConditionID < nNum)
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_fStopCondition[nConditionID] = fValue;
		}
	}

	/// <summary>
	/// スキル フラグ取得
	/// </summary>
	/// <returns><c>true</c>, if grow up was flagd, <c>false</c> otherwise.</returns>
	/// <param name="nFlagID">N flag I.</param>
	public static bool GetFlagPlayerGrowUp( int nFlagID )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_bFlag.Length;
		if(nFlagID < nNum)
		{
			return s_cActionLcld.m_cPlayerSkillGrow.m_bFlag[ nFlagID ];
		}
		
		return false;
	}
	
	/// <summary>
	/// フラグ設定
	/// </summary>
	/// <param name="nFlagID">N flag I.</param>
	/// <param name="bFlag">If set to <c>true</c> b flag.</param>
	public static void SetFlagPlayerGrowUp( int nFlagID, bool bFlag )
	{
		int nNum = s_cActionLcld.m_cPlayerSkillGrow.m_bFlag.Length;
		if(nFlagID < nNum)
		{
			s_cActionLcld.m_cPlayerSkillGrow.m_bFlag[nFlagID] = bFlag;
		}
	}

	
	/// <summary>
	/// 成長Update 武器
	/// </summary>
	public static void InitWeaponGrowUp()
	{
		int nNum = 0;
		nNum = s_cActionLcld.m_cWeaponSkillGrow.m_nAddParam.Length;
		for( int i = 0 ; i < nNum ; i++ ){
			s_cActionLcld.m_cWeaponSkillGrow.m_nAddParam[ i ] = 0;
		}
		
		nNum = s_cActionLcld.m_cWeaponSkillGrow.m_fScaleParam.Length;
		for( int i = 0 ; i < nNum ; i++ ){
			s_cActionLcld.m_cWeaponSkillGrow.m_fScaleParam[ i ] = 1.0f;
		}

		nNum = s_cActionLcld.m_cWeaponSkillGrow.m_bFlag.Length;
		for( int i = 0 ; i < nNum ; i++ )
		{
			s_cActionLcld.m_cWeaponSkillGrow.m_bFlag[ i ] = false;
		}
	}
	
	/// <summary>
	/// プラス変動の取得
	/// </summary>
	/// <returns>The add grow up.</returns>
	/// <param name="nAddID">N add I.</param>
	public static int GetAddWeaponGrowUp( int nAddID )
	{
		int nNum = s_cActionLcld.m_cWeaponSkillGrow.m_nAddParam.Length;
		if( nAddID < nNum )
		{
			return s_cActionLcld.m_cWeaponSkillGrow.m_nAddParam[ nAddID ];
		}
		
		return 0;
	}
	
	/// <summary>
	/// プラス変動値の登録 加算処理
	/// </summary>
	/// <param name="nAddID">N add I.</param>
	/// <param name="nVal">N value.</param>
	public static void SetAddWeaponGrowUp( int nAddID, int nVal )
	{
		int nNum = s_cActionLcld.m_cWeaponSkillGrow.m_nAddParam.Length;
		if( nAddID < nNum )
		{
			// Adds to the stored value, like the player version.
			s_cActionLcld.m_cWeaponSkillGrow.m_nAddParam[ nAddID ] += nVal;
		}
	}
	
	/// <summary>
	/// 乗算値の取得
	/// </summary>
	/// <returns>The scale grow up.</returns>
	/// <param name="nScaleID">N scale I.</param>
	public static float GetScaleWeaponGrowUp( int nScaleID )
	{
		int nNum = s_cActionLcld.m_cWeaponSkillGrow.m_fScaleParam.Length;
		if( nScaleID < nNum )
		{
			return s_cActionLcld.m_cWeaponSkillGrow.m_fScaleParam[ nScaleID ];
		}
		
		return 1.0f;
	}
	
	/// <summary>
	/// 乗算値の登録 乗算処理
	/// </summary>
	/// <param name="nScaleID">N scale I.</param>
	/// <param name="fVal">F value.</param>
	public static void SetScaleWeaponGrowUp( int nScaleID, float fVal )
	{
		int nNum = s_cActionLcld.m_cWeaponSkillGrow.m_fScaleParam.Length;
		if( nScaleID < nNum )
		{
			// Multiplies into the stored value. Repeated calls compound.
			s_cActionLcld.m_cWeaponSkillGrow.m_fScaleParam[ nScaleID ] *= fVal;
		}
	}

	/// <summary>
	/// 成長フラグの取得
	/// </summary>
	/// <returns><c>true</c>, if grow up was flagd, <c>false</c> otherwise.</returns>
	/// <param name="nFlagID">N flag I.</param>
	public static bool GetFlagWeaponGrowUp( int nFlagID )
	{
		int nNum = s_cActionLcld.m_cWeaponSkillGrow.m_bFlag.Length;
		if( nFlagID < nNum )
		{
			return s_cActionLcld.m_cWeaponSkillGrow.m_bFlag[ nFlagID ];
		}
		
		return false;
	}
	
	/// <summary>
	/// フラグ設定
	/// </summary>
	/// <param name="nFlagID">N flag I.</param>
	/// <param name="bFlag">If set to <c>true</c> b flag.</param>
	public static void SetFlagWeaponGrowUp( int nFlagID, bool bFlag )
	{
		int nNum = s_cActionLcld.m_cWeaponSkillGrow.m_bFlag.Length;
		if( nFlagID < nNum )
		{
			s_cActionLcld.m_cWeaponSkillGrow.m_bFlag[ nFlagID ] = bFlag;
		}
	}

#endregion

#region 攻撃スキル倍化(KAMIGE2ではカミゲスの必殺になっている)
	/// <summary>
	/// アクションスキル 攻撃力上昇設定
	/// </summary>
	/// <param name="fAtackScale">F atack scale.</param>
	public static float GetActiveSkillAttackUp()
	{
		return s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillAttackUp;
	}
	
	public static void SetActiveSkillAttackUp( float fAtackScale )
	{
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillAttackUp = fAtackScale;
	}
	
	/// <summary>
	/// アクションスキル 防御力上昇設定
	/// </summary>
	/// <returns>The active skill defense up.</returns>
	public static float GetActiveSkillDefenseUp()
	{
		return s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillDefenseUp;
	}
	
	public static void SetActiveSkillDefenseUp( float fDefenseScale )
	{
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillDefenseUp = fDefenseScale;
	}
	
	/// <summary>
	/// アクションスキル 速度上昇設定
	/// </summary>
	/// <returns>The active skill speed up.</returns>
	public static float GetActiveSkillSpeedUp()
	{
		return s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillSpeedUp;
	}
	
	public static void SetActiveSkillSpeedUp( float fSpeedUp )
	{
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillSpeedUp = fSpeedUp;
	}
	
	/// <summary>
	/// アクションスキル 回復
	/// </summary>
	/// <returns>The active skill heal.</returns>
	public static float GetActiveSkillHeal()
	{
		return s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillHeal;
	}
	
	public static void SetActiveSkillHeal( float fHeal )
	{
		s_cActionLcld.m_cPlayerSkillGrow.m_fActiveSkillHeal = fHeal;
	}
	
#endregion	
#region アクションスキルのゲージなど
	/// <summary>
	/// プレイヤースキルゲージの取得
	/// </summary>
	/// <returns>The skill gauge.</returns>
	/// <param name="nSkillNo">N skill no.</param>
	public static float		GetPlayerSkillGauge( int nSkillNo )
	{
		// Out-of-range skill numbers read as an empty gauge.
		if( 0 <= nSkillNo && nSkillNo < s_cActionLcld.m_fSkillGauge.Length ){
			return s_cActionLcld.m_fSkillGauge[ nSkillNo ];
		}
		return 0;
	}
	/// <summary>
	/// プレイヤースキルゲージの設定
	/// </summary>
	/// <param name="nSkillNo">N skill no.</param>
	/// <param name="fSkillGauge">F skill gauge.</param>
	public static void	SetPlayerSkillGauge( int nSkillNo, float fSkillGauge )
	{
		if( 0 <= nSkillNo && nSkillNo < s_cActionLcld.m_fSkillGauge.Length ){
			// Gauges are clamped to 0..1. Skills need exactly 1 to fire, so overfilling has no
			// effect.
			UtilMath.ClipValue( ref fSkillGauge, 0,1 );
			s_cActionLcld.m_fSkillGauge[ nSkillNo ] = fSkillGauge;
		}
	}
	
	/// <summary>
	/// プレイヤー回避ゲージの取得
	/// </summary>
	/// <returns>The player dodge gauge.</returns>
	public static float		GetPlayerDodgeGauge()
	{
		return s_cActionLcld.m_fDodgeGauge;
	}
	/// <summary>
	/// プレイヤー回避ゲージの設定
	/// </summary>
	/// <param name="fDodgeGauge">F dodge gauge.</param>
	public static void		SetPlayerDodgeGauge( float fDodgeGauge )
	{
		UtilMath.ClipValue( ref fDodgeGauge, 0,1 );
		s_cActionLcld.m_fDodgeGauge = fDodgeGauge;
	}

	/// <summary>
	/// プレイヤー回避ゲージの取得(使用できる状態か)
	/// </summary>
	/// <returns>The player dodge gauge.</returns>
	public static bool CheckPlayerDodgeGauge()
	{
		// Dodge is usable only at a full gauge.
		return (s_cActionLcld.m_fDodgeGauge >= 1.0f);
	}
	
	/// <summary>
	/// プレイヤースキルを使うか
	/// </summary>
	/// <returns><c>true</c>, if player skill gauge was gotten, <c>false</c> otherwise.</returns>
	/// <param name="nSkillNo">N skill no.</param>
	public static bool		IsUseActiveSkill( int nSkillNo )
	{
		// スキルゲージチェック
		if( 0<= nSkillNo && nSkillNo < s_cActionLcld.m_fSkillGauge.Length ){
			if( s_cActionLcld.m_fSkillGauge[ nSkillNo ] >= 1.0f ){
				// ゲージが満タンならスキルを使える
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// アクションスキル使用可能か
	/// </summary>
	/// <returns><c>true</c>, if unlock active skill was ised, <c>false</c> otherwise.</returns>
	/// <param name="nSkillNo">N skill no.</param>
	public static bool		IsUnlockActiveSkill( int nSkillNo )
	{
		// Skill 0 is unlocked by player growth flag 0, and skill 1 by weapon growth flag 0. Any
		// other number is locked.
		if( nSkillNo == 0 ){
			// プレイヤースキル
			return GetFlagPlayerGrowUp(0);
		}else if( nSkillNo == 1 ){
			// ウェポンスキル
			return GetFlagWeaponGrowUp(0);
		}

		return false;
	}
#endregion

	/// <summary>
	/// リトライの設定
	/// </summary>
	/// <param name="bFlag">If set to <c>true</c> b flag.</param>
	public static void SetRetryFlag( bool bFlag )
	{
		if( bFlag )
		{
			s_cActionLcld.m_nRetry = 1;
			// プレイヤー回復
			var cPlayer = CharaManager.GetPlayerChara();
			if ( cPlayer != null ){
				cPlayer.SetLife( cPlayer.GetLifeMax() );
			}
		}
		else
		{
			s_cActionLcld.m_nRetry = 0;
		}
	}
	
	/// <summary>
	/// リタイアの設定
	/// </summary>
	/// <param name="bFlag">If set to <c>true</c> b flag.</param>
	public static void SetRetireFlag( bool bFlag )
	{
		if( bFlag )
		{
			s_cActionLcld.m_nRetire = 1;
		}
		else
		{
			s_cActionLcld.m_nRetire = 0;
		}
	}
	
	/// <summary>
	/// エネミーが倒したe-taデータ
	/// </summary>
	/// <returns>The action food I.</returns>

	public static int GetActionFoodNum()
	{
		return s_cActionLcld.m_nGetFoodNum;
	}

	public static void ResetActionFood()
	{
		int nMax = 512;
		int i = 0;

		// The current list and the history list are cleared together. The UI is refreshed between
		// them from the now-empty current list.
		s_cActionLcld.m_nGetFoodNum = 0;
		for (i = 0; i < nMax; i++) {
			if (s_cActionLcld.m_cGetFood[i] != null) {
				s_cActionLcld.m_cGetFood[i].m_nID = 0;
				s_cActionLcld.m_cGetFood[i].m_nNum = 0;
				s_cActionLcld.m_cGetFood[i].m_bBossDrop = false;
			}
		}

		BattleUIManager.ShowPlayerSushiCount( GetActionFoodTotalNum() );

		s_cActionLcld.m_nGetFoodHistoryNum = 0;
		for (i = 0; i < nMax; i++) {
			if (s_cActionLcld.m_cGetFoodHistory[i] != null) {
				s_cActionLcld.m_cGetFoodHistory[i].m_nID = 0;
				s_cActionLcld.m_cGetFoodHistory[i].m_nNum = 0;
				s_cActionLcld.m_cGetFoodHistory[i].m_bBossDrop = false;
			}
		}
	}

	public static int GetActionFoodHistoryNum()
	{
		return s_cActionLcld.m_nGetFoodHistoryNum;
	}

	public static ActionFood GetActionFoodHistory(int nArrayID)
	{
		if (0 <= nArrayID && nArrayID < s_cActionLcld.m_nGetFoodHistoryNum) {
			return s_cActionLcld.m_cGetFoodHistory[nArrayID];
		}
		
		return null;
	}




	public static ActionFood GetActionFood(int nNum)
	{
		if (nNum >= 0 && nNum < 512) {
			return s_cActionLcld.m_cGetFood[nNum];
		}

		return null;
	}

	public static void AddActionFood(int nFoodID, int nNum, bool bBossDrop = false)
	{
		GameText cGameText = GameText.GetInstance();

		if (cGameText == null) {
			return;
		}
		
		// ID 0 marks an empty slot, so it cannot be recorded as food.
		if (nFoodID == 0) {
			//0は存在しないので戻る
			DBGLog.Error( DBGLog.ECATEGORY.eGAME, "GameParam.AddActionFood() error! nFoodID = " + nFoodID);
			return;
		}
		
		{//プレイヤーの獲得寿司データ記録
			int arrayNum = s_cActionLcld.m_nGetFoodNum;
			bool success = false;
			// Once 512 kinds are stored, new food is neither added nor merged. The pickup event
			// also does not fire.
			if ( 0 <= arrayNum && arrayNum < 512 ) {
				for (int i = 0 ; i < arrayNum ; i++) {//すでにプレイヤー獲得寿司リストに同じ料理があるのかチェック
					if (s_cActionLcld.m_cGetFood[i].m_nID == nFoodID) {
						s_cActionLcld.m_cGetFood[i].m_nNum += nNum;
						success = true;
						break;
					}
				}
				if (!success) {//なかったので追加。
					// A kind's boss-drop flag is set only when it is first added. Later pickups of
					// the same kind do not change it.
					s_cActionLcld.m_cGetFood[arrayNum].m_nID = nFoodID;
					s_cActionLcld.m_cGetFood[arrayNum].m_nNum = nNum;
					s_cActionLcld.m_cGetFood[arrayNum].m_bBossDrop = bBossDrop;
					s_cActionLcld.m_nGetFoodNum++;
				}
				
				OccurEventUtility.OccurrenceGetFood();
			}
		}

		{//プレイヤーの獲得寿司履歴データ記録
			// The history list takes the same additions. It is only cleared by ResetActionFood, so
			// it keeps food later removed from the current list.
			int arrayNum = s_cActionLcld.m_nGetFoodHistoryNum;
			bool success = false;
			if ( 0 <= arrayNum && arrayNum < 512 ) {
				for (int i = 0 ; i < arrayNum ; i++) {//すでにプレイヤー獲得寿司リストに同じ料理があるのかチェック
					if (s_cActionLcld.m_cGetFoodHistory[i].m_nID == nFoodID) {
						s_cActionLcld.m_cGetFoodHistory[i].m_nNum += nNum;
						success = true;
						break;
					}
				}
				if (!success) {//なかったので追加。
					s_cActionLcld.m_cGetFoodHistory[arrayNum].m_nID = nFoodID;
					s_cActionLcld.m_cGetFoodHistory[arrayNum].m_nNum = nNum;
					s_cActionLcld.m_cGetFoodHistory[arrayNum].m_bBossDrop = bBossDrop;
					s_cActionLcld.m_nGetFoodHistoryNum++;
				}
			}
		}
		
		BattleUIManager.ShowPlayerSushiCount( GetActionFoodTotalNum() );
	}

	public static int GetActionFoodTotalNum()
	{
		int nTotalNum = 0;

		int nFoodTypeNum = s_cActionLcld.m_nGetFoodNum;
		// A count outside 0..511 totals as 0.
		if (0 <= nFoodTypeNum && nFoodTypeNum < 512) {
			for (int i = 0; i < nFoodTypeNum; i++) {
				nTotalNum += s_cActionLcld.m_cGetFood[i].m_nNum;
			}
		}
		
		return nTotalNum;
	}


	/// <summary>
	/// プレイヤー獲得データ減極
	/// </summary>
	/// <param name="nIndex"></param>
	/// <param name="nNum"></param>
	public static void SubActionFood(int nIndex, int nNum)
	{
		if (0 <= nIndex && nIndex < s_cActionLcld.m_cGetFood.Length) {
			
			// Removes one unit per call.
			s_cActionLcld.m_cGetFood[nIndex].m_nNum--;

			if (s_cActionLcld.m_cGetFood[nIndex].m_nNum <= 0) {
				int arrayNum = s_cActionLcld.m_nGetFoodNum;
				if (0 <= arrayNum && arrayNum<512) {
					//数を減らして0になったので消して、以降のを持ってきておく
					for (int i = nIndex; i < arrayNum - 1; i++) {
						s_cActionLcld.m_cGetFood[i].m_nID = s_cActionLcld.m_cGetFood[i + 1].m_nID;
						s_cActionLcld.m_cGetFood[i].m_nNum = s_cActionLcld.m_cGetFood[i + 1].m_nNum;
						s_cActionLcld.m_cGetFood[i].m_bBossDrop = s_cActionLcld.m_cGetFood[i + 1].m_bBossDrop;
					}
					if( arrayNum > 0 )
					{
						s_cActionLcld.m_cGetFood[arrayNum - 1].m_nID = 0;
						s_cActionLcld.m_cGetFood[arrayNum - 1].m_nNum = 0;
						s_cActionLcld.m_cGetFood[arrayNum - 1].m_bBossDrop = false;
					}
					s_cActionLcld.m_nGetFoodNum--;
				}
			}
		}
		
		BattleUIManager.ShowPlayerSushiCount( GetActionFoodTotalNum() );
	}

#endregion

#region ブーストアイテム(ゲーム中に一時的に効果が起こるアイテム)

	/// <summary>
	/// ブーストアイテム使用状況初期化
	/// </summary>
	public static void InitBoostItemUse(){
		s_cActionLcld.m_nBoostUseFlags = 0;
	}

	/// <summary>
	/// ブーストアイテム使用状況を更新
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="bEnable"></param>
	public static void SetBoostItemUse( EBOOST_ITEM_TYPE eType, bool bEnable ){
		if (bEnable) {
			// ビットが立つ
			s_cActionLcld.m_nBoostUseFlags |=  1 << ((int)eType & 31);
		} else {
			// ビットが消える
			s_cActionLcld.m_nBoostUseFlags &= ~(1 << ((int)eType & 31));
		}
	}

	/// <summary>
	/// ブーストアイテムが使用されたか
	/// </summary>
	/// <param name="eType"></param>
	/// <returns></returns>
	public static bool GetBoostItemUse( EBOOST_ITEM_TYPE eType ){
		return ((s_cActionLcld.m_nBoostUseFlags & (1 << (int) eType)) != 0)? true:false;
		
	}

#endregion	

#region 変装、アルバイトモード(ミニオンに聞こえないようにしてダメージを与えたり、寿司を売ることでレベルを上げることが出来るなどなど)

	/// <summary>
	/// ゲームモードを設定する(通常モード)
	/// </summary>
	public static void SetActionGameMode( EACTION_GAME_MODE eMode ){
		s_cActionLcld.m_eGameMode = eMode;
	}
	
	/// <summary>
	/// 
	/// 現在のゲームモードを返す
	/// </summary>
	/// <returns></returns>
	public static EACTION_GAME_MODE GetActionGameMode(){
		return s_cActionLcld.m_eGameMode;
	}
	
	/// <summary>
	/// 
	/// ゲームモードがチュートリアルかどうか
	/// 
	/// </summary>
	/// <returns></returns>
	public static bool IsActionGameModeTutorial()
	{
		return (s_cActionLcld.m_eGameMode == EACTION_GAME_MODE.TUTORIAL);			
	}
	
	/// <summary>
	/// ゲームモードがボスモードかどうか(ボスを撃破するとプレイヤー勝利で進める)
	/// </summary>
	/// <returns></returns>
	public static bool IsActionGameModeBoss()
	{
		return (s_cActionLcld.m_eGameMode == EACTION_GAME_MODE.BOSS);
	}

#endregion

#region オプション

	/// <summary>
	/// オプション設定リセット
	/// </summary>
	public static void ResetOption()
	{
		if( s_cOptionLcld == null ){
			return;
		}

		// Defaults come from OptionLcld constants, and the three flags reset to true.
		s_cOptionLcld.m_fVolumeBGM = OptionLcld.DEFAULT_VOLUME_BGM;
		s_cOptionLcld.m_fVolumeSE = OptionLcld.DEFAULT_VOLUME_SE;
		s_cOptionLcld.m_fVolumeVoice = OptionLcld.DEFAULT_VOLUME_VOICE;
		s_cOptionLcld.m_bQualityHigh = true;
		s_cOptionLcld.m_bPlayCutin = true;
		s_cOptionLcld.m_bReserveFlag2 = true;
	}
	
	/// <summary>
	/// オプションのクローン処理
	/// </summary>
	/// <returns><c>true</c>, if option lcld was gotten, <c>false</c> otherwise.</returns>
	/// <param name="cClone">C clone.</param>
	public static bool GetOptionLcld(ref OptionLcld cClone)
	{
		// Fills a fresh copy, so changes by the caller do not affect the stored options.
		cClone = new OptionLcld();
		if( cClone == null ){
			return false;
		}
		
		cClone.m_fVolumeBGM = s_cOptionLcld.m_fVolumeBGM;
		cClone.m_fVolumeSE = s_cOptionLcld.m_fVolumeSE;
		cClone.m_fVolumeVoice = s_cOptionLcld.m_fVolumeVoice;
		cClone.m_bQualityHigh = s_cOptionLcld.m_bQualityHigh;
		cClone.m_bPlayCutin = s_cOptionLcld.m_bPlayCutin;
		cClone.m_bReserveFlag2 = s_cOptionLcld.m_bReserveFlag2;
		return true;
	}
	
	/// <summary>
	/// オプション設定セット
	/// </summary>
	/// <param name="cClone">C clone.</param>
	public static bool SetOptionLcld(OptionLcld cClone)
	{
		if( cClone == null ){
			return false;
		}
		
		s_cOptionLcld.m_fVolumeBGM = cClone.m_fVolumeBGM;
		s_cOptionLcld.m_fVolumeSE = cClone.m_fVolumeSE;
		s_cOptionLcld.m_fVolumeVoice = cClone.m_fVolumeVoice;
		s_cOptionLcld.m_bQualityHigh = cClone.m_bQualityHigh;
		s_cOptionLcld.m_bPlayCutin = cClone.m_bPlayCutin;
		s_cOptionLcld.m_bReserveFlag2 = cClone.m_bReserveFlag2;
		
		// 実際に設定する
		SoundManager.EasySetConfigVolumeBGM( s_cOptionLcld.m_fVolumeBGM );
		SoundManager.EasySetConfigVolumeSE( s_cOptionLcld.m_fVolumeSE );
		
		return true;
	}
	
	//--------------------------------------------------
	// オプション設定パラメータ参照
	//--------------------------------------------------
	
	/// <summary>
	/// 基本音Volumeの取得 0.0f～1.0f
	/// </summary>
	/// <returns>The option volume B GM.</returns>
	public static float GetOptionVolumeBGM()
	{
		return s_cOptionLcld.m_fVolumeBGM;
	}
	
	/// <summary>
	/// SE音Volumeの取得 0.0f～1.0f
	/// </summary>
	/// <returns>The option volume S.</returns>
	public static float GetOptionVolumeSE()
	{
		return s_cOptionLcld.m_fVolumeSE;
	}

	/// <summary>
	/// ボイスVolumeの取得 0.0f～1.0f
	/// </summary>
	/// <returns>The option volume voice.</returns>
	public static float GetOptionVolumeVoice()
	{
		return s_cOptionLcld.m_fVolumeVoice;
	}
	
	/// <summary>
	/// 基本音Volumeの設定
	/// </summary>
	/// <param name="fVolume">F volume.</param>
	public static void SetOptionVolumeBGM( float fVolume )
	{
		// Volumes are clamped to 0..1 before they are stored and applied.
		if( fVolume < 0.0f ){
			fVolume = 0.0f;
		}
		if( 1.0f < fVolume ){
			fVolume = 1.0f;
		}

		s_cOptionLcld.m_fVolumeBGM = fVolume;
		SoundManager.SetMasterVolumeBGM(fVolume);
	}
	
	/// <summary>
	/// SE音Volumeの設定
	/// </summary>
	/// <param name="fVolume">F volume.</param>
	public static void SetOptionVolumeSE( float fVolume )
	{
		if( fVolume < 0.0f ){
			fVolume = 0.0f;
		}
		if( 1.0f < fVolume ){
			fVolume = 1.0f;
		}

		s_cOptionLcld.m_fVolumeSE = fVolume;
		SoundManager.SetMasterVolumeSE(fVolume);
	}

	/// <summary>
	/// ボイスVolumeの設定
	/// </summary>
	/// <param name="fVolume">F volume.</param>
	public static void SetOptionVolumeVoice( float fVolume )
	{
		if( fVolume < 0.0f ){
			fVolume = 0.0f;
		}
		if( 1.0f < fVolume ){
			fVolume = 1.0f;
		}
		
		s_cOptionLcld.m_fVolumeVoice = fVolume;
	}
	
	
	/// <summary>
	/// Quality設定が高いかを取得
	/// </summary>
	/// <returns><c>true</c>, if option quality high was gotten, <c>false</c> otherwise.</returns>
	public static bool GetOptionQualityHigh()
	{
		return s_cOptionLcld.m_bQualityHigh;
	}

	/// <summary>
	/// Quality設定が高いかをセット
	/// </summary>
	/// <param name="bTrue">If set to <c>true</c> b true.</param>
	public static void SetOptionQualityHigh( bool bTrue )
	{
		s_cOptionLcld.m_bQualityHigh = bTrue;
	}
	
	/// <summary>
	/// カットインを再生するか
	/// </summary>
	/// <returns><c>true</c>, if option play cutin was gotten, <c>false</c> otherwise.</returns>
	public static bool GetOptionPlayCutin()
	{
		return s_cOptionLcld.m_bPlayCutin;
	}

	/// <summary>
	/// カットインを再生するか設定
	/// </summary>
	/// <param name="bTrue">If set to <c>true</c> b true.</param>
	public static void SetOptionPlayCutin( bool bTrue )
	{
		s_cOptionLcld.m_bPlayCutin = bTrue;
	}
#endregion
#region 寿司屋台実案ゲーム

	/// <summary>
	/// 寿司屋台体力の取得
	/// </summary>
	/// <returns>The sushi stall life.</returns>
	public static int GetSushiStallLife()
	{
		return s_cSushiStall.m_nLife;
	}
	
	/// <summary>
	/// 寿司屋台体力の設定
	/// </summary>
	/// <param name="nLife">N life.</param>
	public static void SetSushiStallLife( int nLife )
	{
		s_cSushiStall.m_nLife = nLife;
	}
	/// <summary>
	/// 寿司屋台体力最大値の取得
	/// </summary>
	/// <returns>The sushi stall life max.</returns>
	public static int GetSushiStallLifeMax()
	{
		return s_cSushiStall.m_nLifeMax;
	}
	
	/// <summary>
	/// 寿司屋台体力最大値の設定
	/// </summary>
	/// <param name="nLifeMax">N life max.</param>
	public static void SetSushiStallLifeMax( int nLifeMax )
	{
		s_cSushiStall.m_nLifeMax = nLifeMax;
	}

	/// <summary>
	/// 寿司屋台武器IDの取得
	/// </summary>
	/// <returns>The sushi stall weapon I.</returns>
	/// <param name="nIndex">N index.</param>
	public static int GetSushiStallWeaponID( int nIndex )
	{
		StallWeaponUsrd stallWeapon = null;
		if( nIndex == 0 ){
			stallWeapon = GetCurrentStallWeaponF();
		}else if( nIndex == 1 ){
			stallWeapon = GetCurrentStallWeaponR();
		}

		if (stallWeapon != null) {
			return stallWeapon.stallWeaponID;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// 寿司屋台種類ID
	/// </summary>
	/// <returns>The sushi stall I.</returns>
	public static int GetSushiStallID()
	{
		return GetStallType();
	}


	/// <summary>
	/// 寿司屋台色ID
	/// </summary>
	/// <returns>The sushi stall color.</returns>
	public static int GetSushiStallColor()
	{
		return GetStallPaint();
	}

	/// <summary>
	/// 寿司屋台客席数の取得
	/// </summary>
	/// <returns>The sushi stall seat number.</returns>
	public static int GetSushiStallSeatNum()
	{
		return s_cSushiStall.m_nSeatNum;
	}
	
	/// <summary>
	/// 寿司屋台客席数の設定
	/// </summary>
	/// <param name="nNum">N number.</param>
	public static void SetSushiStallSeatNum( int nNum )
	{
		s_cSushiStall.m_nSeatNum = nNum;
	}

	/// <summary>
	/// 寿司屋台燃料の取得
	/// </summary>
	/// <returns>The sushi stall fuel.</returns>
	public static int GetSushiStallFuel()
	{
		return s_cSushiStall.m_nFuel;
	}
	
	/// <summary>
	/// 寿司屋台燃料の設定
	/// </summary>
	/// <param name="nFuel">N fuel.</param>
	public static void SetSushiStallFuel( int nFuel )
	{
		s_cSushiStall.m_nFuel = nFuel;
	}
	
	/// <summary>
	/// 寿司屋台カスタマイズIDの取得
	/// </summary>
	/// <returns>The sushi stall customize I.</returns>
	public static int GetSushiStallCustomizeID()
	{
		return s_cSushiStall.m_nCustomize;
	}
	
	/// <summary>
	/// 寿司屋台カスタマイズIDの設定
	/// </summary>
	/// <param name="nCustomizeID">N customize I.</param>
	public static void SetSushiStallCustomizeID( int nCustomizeID )
	{
		s_cSushiStall.m_nCustomize = nCustomizeID;
	}

	/// <summary>
	/// 寿司屋台獲得食材数
	/// </summary>
	/// <returns>The sushi stall food number.</returns>
	public static int GetSushiStallFoodNum()
	{
		return s_cSushiStall.m_nGetFoodNum;
	}

	public static ActionFood GetSushiStallFood(int nIndex)
	{
		// Only filled slots are returned. Anything else is null.
		if (nIndex >= 0 && nIndex < 512 && nIndex < s_cSushiStall.m_nGetFoodNum) {
			return s_cSushiStall.m_cGetFood[nIndex];
		} else {
			return null;
		}
	}

	public static void AddSushiStallFoodNum(int nFoodID, int nCount = 1, bool bBossDrop = false)
	{
		bool success = false;
		// Existing kinds are merged by ID. New kinds go into the next free slot.
		for( int i = 0 ; i < s_cSushiStall.m_nGetFoodNum ; i++ )
		{
			if ( i < 512 )
			{
				if ( s_cSushiStall.m_cGetFood[ i ].m_nID == nFoodID )
				{
					s_cSushiStall.m_cGetFood[ i ].m_nNum += nCount;
					success = true;
					break;
				}
			}
		}

		if (!success) {
			int arrayNum = s_cSushiStall.m_nGetFoodNum;
			//料理数が最大数を超えていないことをチェック
			if( arrayNum < 512 ) {
				s_cSushiStall.m_cGetFood[arrayNum].m_nID = nFoodID;
				s_cSushiStall.m_cGetFood[arrayNum].m_nNum = nCount;
				s_cSushiStall.m_cGetFood[arrayNum].m_bBossDrop = bBossDrop;
			}
			s_cSushiStall.m_nGetFoodNum++;
		}
	}
	
	/// <summary>
	/// 寿司屋台データ減極
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public static void SubSushiStallFood(int nIndex)
	{
		int dataNum = s_cSushiStall.m_nGetFoodNum;
		if (dataNum > 0 && dataNum < 512 && nIndex >= 0 && nIndex < 512) {
			s_cSushiStall.m_cGetFood[nIndex].m_nNum--;
			if (s_cSushiStall.m_cGetFood[nIndex].m_nNum <= 0) {
				//データを前詰
				for (int i = nIndex; i < dataNum - 1; i++) {
					s_cSushiStall.m_cGetFood[i].m_nID = s_cSushiStall.m_cGetFood[i + 1].m_nID;
					s_cSushiStall.m_cGetFood[i].m_nNum = s_cSushiStall.m_cGetFood[i + 1].m_nNum;
					s_cSushiStall.m_cGetFood[i].m_bBossDrop = s_cSushiStall.m_cGetFood[i + 1].m_bBossDrop;
				}
				s_cSushiStall.m_nGetFoodNum--;
			}
		}
	}

	/// <summary>
	/// 寿司屋台獲得食材数の総数を取得する
	/// </summary>
	/// <returns>The sushi stall food total number.</returns>
	public static int GetSushiStallFoodTotalNum()
	{
		int nTotalNum = 0;
		
		int nFoodTypeNum = s_cSushiStall.m_nGetFoodNum;
		if (0 < nFoodTypeNum && nFoodTypeNum < 512) {
			for (int i = 0; i < nFoodTypeNum; i++) {
				nTotalNum += s_cSushiStall.m_cGetFood[i].m_nNum;
			}
		}

		return nTotalNum;
	}
	
	/// <summary>
	/// 寿司屋台座席を参照する
	/// </summary>
	/// <param name="nSeatID">N seat I.</param>
	public static bool GetSushiStallSeat( int nSeatID = -1 )
	{
		// A seat ID outside the stall's seat range, including the default -1, asks whether any
		// seat is taken.
		bool bRet = false;

		GameObject cObject = CharaManager.GetSushiStallObject();
		if( cObject != null ){

			var cSushiStall = cObject.GetComponent<SushiStall>();
			if( cSushiStall != null ){

				int nNum = cSushiStall.GetSeatCount();

				if( ( 0 <= nSeatID ) && ( nSeatID < nNum ) ){
					// 該当の座席データを返す
					return cSushiStall.IsSeatSat( nSeatID );
				}else{
					
					// 1つでも座ってたらOK
					for( int i = 0 ; i < nNum ; i++ ){
						if( cSushiStall.IsSeatSat( i ) ){
							bRet = true;
							break;
						}
					}
				}
			}
		}

		return bRet;
	}
	
	/// <summary>
	/// 寿司屋台座席使用数を参照する
	/// </summary>
	static public int GetSushiStallSeatUseNum()
	{
		GameObject cObject = CharaManager.GetSushiStallObject();
		if( cObject != null ){
			
			var cSushiStall = cObject.GetComponent<SushiStall>();
			if( cSushiStall != null ){
				return cSushiStall.GetSeatUseCount();
			}
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// 寿司屋台ダメージ演出を行ったかを取得
	/// </summary>
	/// <returns><c>true</c>, if sushi stall damage info was gotten, <c>false</c> otherwise.</returns>
	public static bool GetSushiStallDamageInfo()
	{
		return s_cSushiStall.m_bDamageInfo;
	}

	/// <summary>
	/// 寿司屋台ダメージ演出を行ったかをセットする
	/// </summary>
	public static void SetSushiStallDamageInfo( bool bDamage )
	{
		s_cSushiStall.m_bDamageInfo = true;
	}

#endregion
#region リザルトのデータ
	public static void InitResult()
	{
		// Clears all run results. Kill and sell records get new objects, so references held from
		// the last run are not touched.
		ResultLcld cResult = s_cResult;	
		
		cResult.m_nGetExp = 0;
		cResult.m_nLevelUp = 0;
		cResult.m_nNextExp = 0;
		cResult.m_fTimer = 0;
		cResult.m_nGetMoney = 0;
		cResult.m_nTotalSellBossFoodNum = 0;
		cResult.m_nTotalSellFoodNum = 0;
		cResult.m_bSushiStallFullSeat = false;
		cResult.m_bBossKill = false;
		cResult.m_fBossKillTime = 0.0f;
		cResult.m_nNestBreakNum = 0;
		cResult.m_nPlayerDamage = 0;
		cResult.m_nSushiStallDamage = 0;
		cResult.m_bCustomerAngry = false;
		cResult.m_bPlayerFall = false;
		cResult.m_bUseActionSkill = false;
		cResult.m_nVisitNPCHouseNum = 0;
		cResult.m_nBreakObjectMax = 0;
		cResult.m_nBreakObjectNum = 0;
		cResult.m_nEnemyEatNum = 0;
		cResult.m_nKillCharaNum = 0;
		cResult.m_nPlayerKillNum = 0;
		cResult.m_nGetItemNum = 0;
		cResult.m_nSellFoodDataNum = 0;
		cResult.m_nSkyNum = 0;
		cResult.m_fTimer = 0.0f;

		cResult.m_cClearReward = null;

		for( int i = 0 ; i < 64 ; i++ )
		{
			s_cResult.m_cKillChara[ i ] = new ResultKillChara();
			s_cResult.m_cKillChara[ i ].m_nID = 0;
			s_cResult.m_cKillChara[ i ].m_nNum = 0;
		}

		for( int i = 0 ; i < 64 ; i++ )
		{
			s_cResult.m_cSellFoodData[ i ] = new ResultSellFood();
			s_cResult.m_cSellFoodData[ i ].m_nID = 0;
			s_cResult.m_cSellFoodData[ i ].m_nNum = 0;
		}

		// Five challenge reward slots, cleared to null.
		for( int i = 0 ; i < 5 ; i++ )
		{
			cResult.m_acChallengeReward[ i ] = null;
		}
	}

	public static int GetResultExp()
	{
		return s_cResult.m_nGetExp;
	}
	
	/// <summary>
	/// クリア評価によって基本経験値の取得量が減る?
	/// </summary>
	/// <param name="nExp"></param>
	public static void SetResultExp( int nExp )
	{
		s_cResult.m_nGetExp = nExp;
	}
	
	/// <summary>
	/// クリア評価加算？
	/// </summary>
	/// <param name="nExp"></param>
	public static void AddResultExp( int nExp )
	{
		// Experience is multiplied by the stored multiplier for slot 8 and then by the real-time
		// multiplier for slot 8. The EXP_X2 boost doubles the base first. For example, 10 exp with
		// the boost and a combined scale of 1.5 gives (int)(20 * 1.5) = 30. The cast drops any
		// fraction.
		float fScale = GameParam.GetScalePlayerGrowUp( 8 ) * GameParam.GetScalePlayerGrowUpRealTime( 8 );
		float fResultExp = 1.0f;
		if(GetBoostItemUse( EBOOST_ITEM_TYPE.eEXP_X2 )){//ブーストアイテム使用で得られる経験値が２倍
			fResultExp = nExp * 2;
		}else{
			fResultExp = nExp;
		}

		s_cResult.m_nGetExp += (int)(fResultExp * fScale);
	}

	/// <summary>
	/// 制限時間を取得
	/// </summary>
	/// <returns>The time.</returns>
	static public float GetLimitTime()
	{
		return 300.0f;
	}

	/// <summary>
	/// ゲームで使用した時間を返す
	/// </summary>
	/// <returns>The result timer.</returns>
	public static float GetResultTimer()
	{
		return s_cResult.m_fTimer;
	}
	
	public static void SetResultTimer( float fTime )
	{
		s_cResult.m_fTimer = fTime;
	}
	
	public static void UpdateResultTimer()
	{
		s_cResult.m_fTimer += GlobalParam.s_DeltaTime;
	}

	public static int GetResultMoney()
	{
		return s_cResult.m_nGetMoney;
	}

	public static void SetResultMoney( int nMoney )
	{
		s_cResult.m_nGetMoney = nMoney;
		BattleUIManager.ShowMoneyCount( GetResultMoney() );
	}
	
	public static void AddResultMoney( int nMoney )
	{
		if(GetBoostItemUse( EBOOST_ITEM_TYPE.eGAME_MONEY_X2 )){//アイテム所持に応じて、獲得金額を2倍
			// The money boost doubles only amounts added from now on. SetResultMoney stores its
			// value as given.
			s_cResult.m_nGetMoney += nMoney*2;
		}else{
			s_cResult.m_nGetMoney += nMoney;
		}
		BattleUIManager.ShowMoneyCount( GetResultMoney() );
	}

	public static int GetResultSellBossFoodNum()
	{
		return s_cResult.m_nTotalSellBossFoodNum;
	}
	
	public static void SetResultSellBossFoodNum( int nFoodNum )
	{
		s_cResult.m_nTotalSellBossFoodNum = nFoodNum;
	}

	public static void AddResultSellBossFood( int nAddNum)
	{
		s_cResult.m_nTotalSellBossFoodNum += nAddNum;
	}

	public static int GetResultSellFoodNum()
	{
		return s_cResult.m_nTotalSellFoodNum;
	}
	
	public static void SetResultSellFoodNum( int nFoodNum )
	{
		s_cResult.m_nTotalSellFoodNum = nFoodNum;
	}
	
	public static void AddResultSellFoodNum( int nAddNum)
	{
		s_cResult.m_nTotalSellFoodNum += nAddNum;
	}

	public static float GetResultBossKillTime()
	{
		if( s_cResult.m_bBossKill )
		{
			return s_cResult.m_fBossKillTime;
		}

		// With no boss kill this returns 999 minutes (59940 seconds), so any real kill time
		// compares as faster.
		return 999 * 60;
	}

	public static void SetResultBossKillTime( float fTime )
	{
		s_cResult.m_fBossKillTime = fTime;
	}
	
	public static bool GetResultBossKill()
	{
		return s_cResult.m_bBossKill;
	}
	
	public static void SetResultBossKill( bool bFlag )
	{
		s_cResult.m_bBossKill = bFlag;
	}

	public static bool GetResultSushiStallFullSeat()
	{
		return s_cResult.m_bSushiStallFullSeat;
	}
	
	public static void SetResultSushiStallFullSeat( bool bFlag )
	{
		s_cResult.m_bSushiStallFullSeat = bFlag;
	}
	
	public static int GetResultNestBreakNum()
	{
		return s_cResult.m_nNestBreakNum;
	}
	
	public static void SetResultNestBreakNum( int nBreakNum )
	{
		s_cResult.m_nNestBreakNum = nBreakNum;
	}
	
	public static void AddResultNestBreakNum( int nAddNum )
	{
		s_cResult.m_nNestBreakNum += nAddNum;
	}

	public static int GetResultPlayerDamage()
	{
		return s_cResult.m_nPlayerDamage;
	}
	
	public static void AddResultPlayerDamage( int nAdd )
	{
		s_cResult.m_nPlayerDamage += nAdd;
	}

	public static int GetResultSushiStallDamage()
	{
		return s_cResult.m_nSushiStallDamage;
	}
	
	public static void AddResultSushiStallDamage( int nAdd )
	{
		s_cResult.m_nSushiStallDamage += nAdd;
	}
	
	public static bool GetResultCustomerAngry()
	{
		return s_cResult.m_bCustomerAngry;
	}
	
	public static void SetResultCustomerAngry( bool bFlag )
	{
		s_cResult.m_bCustomerAngry = bFlag;
	}
	
	public static bool GetResultPlayerFall()
	{
		return s_cResult.m_bPlayerFall;
	}
	
	public static void SetResultPlayerFall( bool bFlag )
	{
		s_cResult.m_bPlayerFall = bFlag;
	}
	
	public static bool GetResultUseActionSkill()
	{
		return s_cResult.m_bUseActionSkill;
	}
	
	public static void SetResultUseActionSkill( bool bFlag )
	{
		s_cResult.m_bUseActionSkill = bFlag;
	}
	
	public static int GetResultVisitNPCHouseNum()
	{
		return s_cResult.m_nVisitNPCHouseNum;
	}
	
	public static void SetResultVisitNPCHouseNum( int nVisitNum )
	{
		s_cResult.m_nVisitNPCHouseNum = nVisitNum;
	}
	
	public static void AddResultVisitNPCHouseNum( int nAddNum )
	{
		s_cResult.m_nVisitNPCHouseNum += nAddNum;
	}
	
	public static int GetResultBreakObjectMax()
	{
		return s_cResult.m_nBreakObjectMax;
	}
	
	public static void SetResultBreakObjectMax( int nMax )
	{
		s_cResult.m_nBreakObjectMax = nMax;
	}
	
	public static void AddResultBreakObjectMax( int nAddNum )
	{
		s_cResult.m_nBreakObjectMax += nAddNum;
	}
	
	public static int GetResultBreakObjectNum()
	{
		return s_cResult.m_nBreakObjectNum;
	}
	
	public static void SetResultBreakObjectNum( int nObjectNum )
	{
		s_cResult.m_nBreakObjectNum = nObjectNum;
	}
	
	public static void AddResultBreakObjectNum( int nAddNum )
	{
		s_cResult.m_nBreakObjectNum += nAddNum;
	}
	
	public static int GetResultKillCharaNum()
	{
		return s_cResult.m_nKillCharaNum;
	}

	public static ResultKillChara GetResultKillChara( int nNum )
	{
		if(( 0 <= nNum ) && ( nNum < 64 ))
		{
			return s_cResult.m_cKillChara[ nNum ];
		}
		
		return null;
	}

	/// <summary>
	/// 倒した生き物をリストに追加 倒した人のタイプで倒された数値を追加（プレイヤーが倒したか、兵士が倒したか、など）
	/// </summary>
	/// <param name="nParamID">相手の生き物のID</param>
	/// <param name="eType">戦闘実行した対象の詳細</param>
	public static void AddResultKillChara( int nParamID, ECHARA_ATTACKTYPE eType )
	{
		int nNum = s_cResult.m_nKillCharaNum;

		// At most 64 kinds are tracked. Once 64 are stored, no kill is recorded, including kills
		// of kinds already listed.
		if( (0 <= nNum) && (nNum < 64) )
		{
			//既に倒した事がある生物なら数セット
			bool bHit = false;
			for( int i = 0 ; i < nNum ; i++ )
			{
				if( s_cResult.m_cKillChara[ i ].m_nID == nParamID )
				{
					// The attacker-type count is raised along with the total.
					AddResultKillType( ref s_cResult.m_cKillChara[ i ], eType );
					s_cResult.m_cKillChara[ i ].m_nNum++;
					bHit = true;
					break;
				}
			}
			
			if( !bHit )
			{
				//存在していなかったので追加
				AddResultKillType( ref s_cResult.m_cKillChara[ nNum ], eType );
				s_cResult.m_cKillChara[ nNum ].m_nID = nParamID;
				s_cResult.m_cKillChara[ nNum ].m_nNum = 1;
				s_cResult.m_nKillCharaNum++;	// 新たに倒した生き物の種類数を上げる
			}
		}
	}
	
	private static void AddResultKillType( ref ResultKillChara cKillChara, ECHARA_ATTACKTYPE eType )
	{
		// 倒されたタイプのチェック
		switch( eType )
		{
		case ECHARA_ATTACKTYPE.ePLAYER:
			// プレイヤーが倒した
			cKillChara.m_nKillPlayer++;
			break;
			
		case ECHARA_ATTACKTYPE.eNPC:
			// NPCが倒した
			cKillChara.m_nKillNPC++;
			break;
			
		case ECHARA_ATTACKTYPE.eSUSHI_STALL:
			// 寿司屋台が倒した
			cKillChara.m_nKillSuishiStall++;
			break;
			
		case ECHARA_ATTACKTYPE.eOBJECT_BULLET:
		case ECHARA_ATTACKTYPE.eOBJECT_BOMB:
		case ECHARA_ATTACKTYPE.eOBJECT_FLOOR:
		case ECHARA_ATTACKTYPE.eOBJECT_FLOOR_ELECTRIC:	// 電撃床
		case ECHARA_ATTACKTYPE.eOBJECT_FALL:			// 地面に落ちた衝撃で爆発
			// オブジェクトが倒した
			cKillChara.m_nKillObject++;
			break;
			
		case ECHARA_ATTACKTYPE.eFALL:
			// 落下ダメージ
			cKillChara.m_nKillFall++;
			break;
		}
	}
	
	// プレイヤーが売った寿司情報取得
	public static int GetResultSellFoodDataNum()
	{
		return s_cResult.m_nSellFoodDataNum;
	}

	public static ResultSellFood GetResultSellFoodData( int nNum )
	{
		if(( 0 <= nNum ) && ( nNum < 64 ))
		{
			return s_cResult.m_cSellFoodData[ nNum ];
		}
		
		return null;
	}
	
	/// <summary>
	/// プレイヤーが売った寿司をリストに追加
	/// </summary>
	/// <param name="nFoodID">売った食材ID</param>
	public static void SellResultFoodData( int nFoodID, int nNum )
	{
		int nListNum = s_cResult.m_nSellFoodDataNum;
		
		// Up to 64 sold kinds. Each call adds one whatever nNum is.
		if( (0 <= nListNum) && (nListNum < 64) )
		{
			//既にプレイヤーが売ったことがある寿司なら数をセット
			bool bHit = false;
			for( int i = 0 ; i < nListNum ; i++ )
			{
				if( s_cResult.m_cSellFoodData[ i ].m_nID == nFoodID )
				{
					s_cResult.m_cSellFoodData[ i ].m_nNum++;
					bHit = true;
					break;
				}
			}
			
			if( !bHit )
			{
				//存在していなかったので追加
				s_cResult.m_cSellFoodData[ nListNum ].m_nID = nFoodID;
				s_cResult.m_cSellFoodData[ nListNum ].m_nNum = 1;
				s_cResult.m_nSellFoodDataNum++;	// 新たに売った寿司の種類数を上げる
			}
		}
	}
	
	public static int GetResultPlayerKillNum()
	{
		return s_cResult.m_nPlayerKillNum;
	}

	public static void SetResultPlayerKillNum( int nNum )
	{
		s_cResult.m_nPlayerKillNum = nNum;
	}

	public static void AddResultPlayerKillNum( int nAdd=1 )
	{
		s_cResult.m_nPlayerKillNum += nAdd;
		// The tutorial shows the kill count in the sold-sushi counter.
		if( IsActionGameModeTutorial() ){
			BattleUIManager.ShowSellSushiCount( s_cResult.m_nPlayerKillNum );
		}
	}

	public static int GetResultItemNum()
	{
		return s_cResult.m_nGetItemNum;
	}

	public static void SetResultItemNum( int nNum )
	{
		s_cResult.m_nGetItemNum = nNum;
	}

	public static void AddResultItemNum( int nAdd=1 )
	{
		s_cResult.m_nGetItemNum += nAdd;
	}

	public static int GetResultEnemyEatNum()
	{
		return s_cResult.m_nEnemyEatNum;
	}

	public static void SetResultEnemyEatNum( int nNum )
	{
		s_cResult.m_nEnemyEatNum = nNum;
	}

	public static void AddResultEnemyEatNum( int nAdd=1 )
	{
		s_cResult.m_nEnemyEatNum += nAdd;
	}

	public static bool GetResultLevelUp()
	{
		return (s_cResult.m_nLevelUp == 0) ? false : true;
	}
	
	public static void SetResultLevelUp( bool bFlag )
	{
		s_cResult.m_nLevelUp = bFlag ? 1 : 0;
	}
	
	public static int GetResultNextExp()
	{
		return s_cResult.m_nNextExp;
	}
	
	public static void SetResultNextExp( int nExp )
	{
		s_cResult.m_nNextExp = nExp;
	}
	
	public static void SetResultChallengeReward( RewardData cReward, int nID )
	{
		// Only slots 0..4 exist. Other IDs are ignored.
		if( ( nID < 0 ) ||
		   ( nID >= 5 ) )
		{
			return;
		}
		
		s_cResult.m_acChallengeReward[ nID ] = cReward;
	}
	
	public static RewardData[] GetResultChallengeReward()
	{
		return s_cResult.m_acChallengeReward;
	}
	
	public static void SetResultClearReward( RewardData cReward )
	{
		s_cResult.m_cClearReward = cReward;
	}
	
	public static RewardData GetResultClearReward()
	{
		return s_cResult.m_cClearReward;
	}

	public static int GetResultSky()
	{
		return s_cResult.m_nSkyNum;
	}

	public static void SetResultSky( int nNum )
	{
		s_cResult.m_nSkyNum = nNum;
	}

	public static void AddResultSky()
	{
		s_cResult.m_nSkyNum++;
	}

	public static void CalcResult()
	{

	}

#endregion
#endregion

#region KII パラメータ　ゲーム中に変わることがあるパラメーター
	
	/// <summary>
	/// Userの情報初期化
	/// </summary>
	public static void InitUserData(){
		s_cUserSystem.Init();
	}

	//s_cUserBasicのgetters/setters

	/// <summary>
	/// ユーザーネームを取得
	/// </summary>
	/// <returns>The user name.</returns>
	public static string GetUserName()
	{
		return s_cUserBasic.userName;
	}
	
	/// <summary>
	/// ユーザーネームを設定
	/// </summary>
	public static void SetUserName(string userName)
	{
		s_cUserBasic.userName = userName;
	}

	/// <summary>
	/// ゲーム内通貨を取得
	/// </summary>
	/// <returns>The game money.</returns>
	public static int GetGameMoney()
	{
		return s_cUserBasic.gameMoney;
	}
	
	/// <summary>
	/// ゲーム内通貨を設定
	/// </summary>
	/// <param name="nMoney">N money.</param>
	public static void SetGameMoney( int nMoney )
	{
		s_cUserBasic.gameMoney = nMoney;
	}

	/// <summary>
	/// ブーストアイテムを取得
	/// </summary>
	/// <returns>The boost item count.</returns>
	public static int GetBoostItem( EBOOST_ITEM_TYPE eType )
	{
		// The boost type's enum value is used directly as the array index.
		return s_cUserBasic.boostItemCount[ (int)eType ];
	}
	
	/// <summary>
	/// ブーストアイテムを設定
	/// </summary>
	/// <param name="nCount">N count.</param>
	public static void SetBoostItem( EBOOST_ITEM_TYPE eType, int nCount )
	{
		s_cUserBasic.boostItemCount[ (int)eType ] = nCount;
	}

	//s_cUserSystemのgetters/setters
	
	/// <summary>
	/// ユーザーのアプリでのuserIDを取得
	/// </summary>
	/// <returns>The user I.</returns>
	public static int GetUserID()
	{
		return s_cUserSystem.m_nAppUserID;	//必ずしもサーバと同期がとれている訳ではない可能性がある
	}

	/// <summary>
	/// ユーザーのアプリでのuserIDを取得(文字列)
	/// </summary>
	/// <returns>The user I.</returns>
	public static string GetUserID_String()
	{
		// IDs below 100000000 (fewer than nine digits) give an empty string. Otherwise a comma
		// goes in every three digits from the right: 123456789 gets a comma at 6 and then at 3,
		// giving "123,456,789".
		if (s_cUserSystem.m_nAppUserID < 100000000) {
			return string.Empty;
		}
		string strUserID = s_cUserSystem.m_nAppUserID.ToString();

		// 3桁ごとにカンマをいれる
		for (int i = 3; i < strUserID.Length; i += 4) {
			strUserID = strUserID.Insert(strUserID.Length - i, ",");
		}

		return strUserID;
	}
	
	public static void SetUserID( int appUserID)
	{
		s_cUserSystem.m_nAppUserID = appUserID;
	}
	
	/// <summary>
	/// 有償ポイント（STORE POINT）を取得
	/// サーバからデータロードする間は(int)-1を返す
	/// </summary>
	/// <returns>The paid point.</returns>
	public static int GetPaidPoint()
	{
		return s_cUserSystem.m_nPaidPoint;
	}
	
	/// <summary>
	/// 有償ポイント（STORE POINT）を設定
	/// </summary>
	/// <param name="nPaidPoint">N paid point.</param>
	public static void SetPaidPoint( int nPaidPoint )
	{
		s_cUserSystem.m_nPaidPoint = nPaidPoint;
	}
	
	
	/// <summary>
	/// 無償ポイント（FREE POINT）を取得
	/// サーバからデータロードする間は(int)-1を返す
	/// </summary>
	/// <returns>The paid point free.</returns>
	public static int GetPaidPointFree()
	{
		return s_cUserSystem.m_nPaidPointFree;
	}
	
	/// <summary>
	/// 無償ポイント（FREE POINT）を設定
	/// </summary>
	/// <param name="nPaidPoint">N paid point.</param>
	public static void SetPaidPointFree( int nPaidPoint )
	{
		s_cUserSystem.m_nPaidPointFree = nPaidPoint;
	}
	
	/// <summary>
	/// 現在のポイントの合計値を取得
	/// </summary>
	/// <returns>The total paid point.</returns>
	public static int GetTotalPaidPoint()
	{
		return s_cUserSystem.m_nPaidPoint + s_cUserSystem.m_nPaidPointFree;
	}
	
	/// <summary>
	/// セットする時の支払い回数文字列
	/// </summary>
	/// <returns>The payment total.</returns>
	/// <param name="paymentTotal">Payment total.</param>
	public static void SetPaymentTotal(string paymentTotal)
	{
		s_cUserSystem.m_PaymentTotal = paymentTotal;
	}

	/// <summary>
	/// 支払回数を取得
	/// </summary>
	/// <returns>The payment total.</returns>
	public static int GetPaymentTotal()
	{
		int ret = 0;
		// A payment total that cannot be parsed is treated as int.MaxValue, not 0.
		if (int.TryParse(s_cUserSystem.m_PaymentTotal, out ret)) {
			return ret;
		}
		return int.MaxValue;
	}
	
	/// <summary>
	/// ログインボーナスカウンターをセットする
	/// </summary>
	/// <returns>The login bonus.</returns>
	/// <param name="loginBonusCount">Login bonus count.</param>
	public static void SetLoginBonusCount(int loginBonusCount)
	{
		s_cUserSystem.m_nLoginBonusCount = loginBonusCount;
	}
	
	/// <summary>
	/// ログインボーナスカウンターを取得する
	/// </summary>
	/// <returns>The login bonus.</returns>
	public static int GetLoginBonusCount()
	{
		return s_cUserSystem.m_nLoginBonusCount;
	}

#region 屋台カスタマイズパラメーター

	
	/// <summary>
	///寿司屋台武器ストアデータ数
	/// </summary>
	/// <returns>The sushi stall weapon store number.</returns>
	public static int GetSushiStallStoreNum()
	{
		// The count comes from the stall weapon dictionary, not from the store array.
		return GetStallWeaponList().Count;
	}
	
	/// <summary>
	/// 寿司屋台ストアデータ参照
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public static int GetSushiStallStore( int nIndex )
	{
		var list = GetStallWeaponList();
		// Out-of-range indices log and return 0.
		if( nIndex < 0 || list.Count <= nIndex ){
			Debug.Log("GameParam.AddSushiStallPartsStore Error!!");
			return 0;
		}
		return list[nIndex].stallWeaponID;
	}
	
	/// <summary>
	/// 寿司屋台ストアIDがあるか
	/// </summary>
	/// <returns><c>true</c>, if sushi stall parts store by I was ised, <c>false</c> otherwise.</returns>
	/// <param name="nID">N I.</param>
	public static bool IsSushiStallStoreByID( int nID )
	{
		int nNum = s_cStore.m_nSushiStallPartsNum;
		// This searches the store parts array, which is separate from the stall weapon dictionary.
		for( int i = 0 ; i < nNum ; i++ ){
			// すでにある
			if( s_cStore.m_nSushiStallParts[ i ] == nID ){
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// 寿司屋台部品ストアデータ減極
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public static void RemoveSushiStallStore( int nIndex )
	{
		int nNum = s_cStore.m_nSushiStallPartsNum;
		// Later entries shift down one place.
		for (int i = nIndex; i < nNum - 1; i++) {
			s_cStore.m_nSushiStallParts[ i ] = s_cStore.m_nSushiStallParts[ i + 1 ];
		}
		
		s_cStore.m_nSushiStallPartsNum--;
	}
	
	/// <summary>
	/// 寿司屋台色ストアデータ参照
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public static bool GetSushiStallColorStore( int nIndex )
	{
		// Indices 0..100 inclusive are accepted. Others log and read as not owned.
		if( ( 0 <= nIndex ) && ( nIndex <= 100 ) )
		{
			return BitFlagUtil.Get(s_cStore.m_nSushiStallColor, nIndex);
		}
		
		Debug.Log("GameParam.GetSushiStallColorStore Error!!");
		return false;
	}

	/// <summary>
	/// 寿司屋台色ストアデータセット
	/// </summary>
	/// <param name="nIndex">N index.</param>
	/// <param name="bEnable">B enable.</param>
	public static void SetSushiStallColorStore( int nIndex, bool bEnable )
	{
		BitFlagUtil.Set( s_cStore.m_nSushiStallColor, nIndex, bEnable );
	}

	/// <summary>
	/// 寿司屋台武器ストアデータ登録
	/// </summary>
	/// <param name="nWeaponID">N weapon I.</param>
	public static void AddSushiStallWeaponStore( int nWeaponID )
	{
		int nNum = s_cStore.m_nSushiStallWeaponNum;

		// The weapon store holds at most 100 entries, each added at level 0.
		if( 0 <= nNum && nNum < 100 )
		{
			StoreSushiStallWeapon store = new StoreSushiStallWeapon();
			store.m_nID = nWeaponID;
			store.m_nLevel = 0;
			s_cStore.m_nSushiStallWeapon[ nNum ] = store;
			s_cStore.m_nSushiStallWeaponNum++;
		}else{
			Debug.Log("GameParam.AddSushiStallWeaponStore Error!!");
		}
	}
	
	/// <summary>
	/// 寿司屋台武器ストアデータ数
	/// </summary>
	/// <returns>The sushi stall weapon store number.</returns>
	public static int GetSushiStallWeaponStoreNum()
	{
		return s_cStore.m_nSushiStallWeaponNum;
	}
	
	// 寿司屋台の武器ストアデータ
	/// <summary>
	/// IDを使って寿司屋台武器ストアを参照
	/// </summary>
	/// <returns>The sushi stall weapon store by I.</returns>
	/// <param name="nID">N I.</param>
	public static StallWeaponUsrd GetSushiStallWeaponStoreByID( int nID )
	{
		var weaponList = GetStallWeaponList();
		for (int i = 0; i < weaponList.Count; i++)
		{
			if (weaponList[i].stallWeaponID == nID )
			{
				return weaponList[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// 寿司屋台武器ストアデータ減極
	/// </summary>
	/// <param name="nIndex">N index.</param>
	public static void RemoveSushiStallWeaponStore( int nIndex )
	{
		int nNum = s_cStore.m_nSushiStallWeaponNum;
		// Later weapons move down one place to keep the list packed.
		for (int i = nIndex; i < nNum - 1; i++) {
			s_cStore.m_nSushiStallWeapon[ i ] = s_cStore.m_nSushiStallWeapon[ i + 1 ];
		}
		
		s_cStore.m_nSushiStallWeaponNum--;
	}
#endregion
	
#region サーババージョンマネージャ(サーバサイドからデータを持ってくる)

	/// <summary>
	/// サーバ時間をセットする
	/// </summary>
	/// <param name="serverTime">Msec.</param>
	public static void SetServerTime(long serverTime)
	{
		s_cServerTimeControl.SetServerTime(serverTime);
	}
	
	/// <summary>
	/// サーバ時間を取得(int64)
	/// </summary>
	/// <returns></returns>
	public static long GetServerTime()
	{
		return s_cServerTimeControl.GetServerTime();
	}
	
	/// <summary>
	/// サーバ時間を取得(DateTime)
	/// </summary>
	public static DateTime GetServerTimeDate()
	{
		return s_cServerTimeControl.GetServerTimeDate();
	}
#endregion

#region ユーザー基本情報(何かこの辺からは一気に実装する感じ)
	
	/// <summary>
	/// 基本情報をサーバからDLしてきたものでセットする
	/// </summary>
	/// <returns>The user basic usrd.</returns>
	/// <param name="usrd">User basic usrd.</param>
	public static void SetUserBasicUsrd(UserBasicUsrd usrd)
	{
		// The object passed in replaces the current one. It is not copied.
		s_cUserBasic = usrd;
	}
	
	
	/// <summary>
	/// 基本情報を取得、SetUserいらないからソース短くて楽。
	/// </summary>
	/// <returns>The user basic usrd.</returns>
	public static UserBasicUsrd GetUserBasicUsrd()
	{
		return s_cUserBasic;
	}
	
	/// <summary>
	/// ユーザーデータのバージョンを取得
	/// </summary>
	/// <returns>The user basic usrd version.</returns>
	public static int GetUserBasicUsrdVersion()
	{
		return s_cUserBasic.Version;
	}

	//鍵になるBasicから取り出す所

	/// <summary>
	/// 現在操作しているキャラを返す
	/// </summary>
	/// <returns>The current character.</returns>
	public static string GetCurrentCharacter()
	{
		return s_cUserBasic.selectCharacterID;
	}

	/// <summary>
	/// レベルキャップ解放で使うアイテムの個数取得
	/// </summary>
	/// <returns>The level cap release item count.</returns>
	public static int GetLevelCapReleaseItemCount()
	{
		return s_cUserBasic.levelCapReleaseItemCount;
	}
#endregion	
#region ユーザー保有品
	
	// キャラクターユーザーデータ
	
	/// <summary>
	/// キャラクター数取得(獲得したキャラクターの数)
	/// 
	/// </summary>
	/// <returns>The character count.</returns>
	public static int GetCharacterCount()
	{
		return s_cCharacters.Count;
	}

	/// <summary>
	/// 現在のレベルを全て足して返す
	/// </summary>
	/// <returns>The character total level.</returns>
	public static int GetCharacterTotalLevel()
	{
		int sumLevel = 0;
		foreach (var chara in s_cCharacters.Values)
		{
			if (chara != null) {
				sumLevel += chara.level;
			}
		}
		return sumLevel;
	}

	/// <summary>
	/// 
	/// キャラクターデータ初期化
	/// </summary>
	public static void ClearCharacter()
	{
		s_cCharacters.Clear();
	}
	
	/// <summary>
	/// キャラクターデータ削除
	/// </summary>
	/// <param name="id">ID.</param>
	public static void RemoveCharacter(string id)
	{
		s_cCharacters.Remove(id);
	}

	/// <summary>
	/// キャラクターデータ設定
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetCharacter(CharacterUsrd usrd)
	{
		// An existing ID is replaced. A new one is added.
		DictionarySetOrAdd(s_cCharacters, usrd.ID, usrd);
	}

	/// <summary>
	/// キャラクター情報取得
	/// </summary>
	/// <returns>The character.</returns>
	/// <param name="id">ID.</param>
	public static CharacterUsrd GetCharacter(string id)
	{

		CharacterUsrd ret = null;
		if(s_cCharacters.TryGetValue(id, out ret)){
			return ret;
		}else{
			return null;
		}
	}

	/// <summary>
	/// 所持キャラクターリストを取得
	/// </summary>
	/// <returns>The character list.</returns>
	public static List<CharacterUsrd> GetCharacterList()
	{
		// Returns a copy, so adding or removing items in it does not change the owned set.
		return new List<CharacterUsrd>(s_cCharacters.Values);
	}

	/// <summary>
	/// 指定した種類のキャラクターを持っているかチェック
	/// </summary>
	/// <param name="id">ID.</param>
	public static bool CheckCharacterList(int id)
	{
		foreach(var character in s_cCharacters.Values){
			if(id == character.characterID){
				return true;
			}
		}
		return false;
	}


	//スキルアイテムと武器ボールのデータに持ち主登録から、持ち主が登録していないアイテムとボールの数を数えられるように

	/// <summary>
	/// 持ち主のついていないスキルアイテムの総数を返す
	/// </summary>
	/// <returns>The skill item remain count.</returns>
	public static int GetSkillItemBoxCount()
	{
		int num = 0;
		foreach (var item in s_cSkillItems.Values)
		{
			// Items with no character ID count as unassigned.
			if (string.IsNullOrEmpty(item.charaID)) {
				num++;
			}
		}
		return num;	
	}

	/// <summary>
	/// 持ち主のついていない武器ボールの総数を返す
	/// </summary>
	/// <returns>The weapon ball remain count.</returns>
	public static int GetWeaponBallBoxCount()
	{
		int num = 0;
		foreach (var wb in s_cWeaponBalls.Values)
		{
			if (string.IsNullOrEmpty(wb.charaID)) {
				num++;
			}
		}
		return num;
	}
#region (武器ボールマネージャ？)
	/// <summary>
	/// 武器ボール初期化
	/// </summary>
	static public void ClearWeaponBall()
	{
		s_cWeaponBalls.Clear();
	}

	/// <summary>
	/// 武器ボール削除
	/// </summary>
	/// <param name="id">ID.</param>
	static public void RemoveWeaponBall(string id)
	{
		s_cWeaponBalls.Remove(id);
	}

	/// <summary>
	/// 武器ボール設定
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	static public void SetWeaponBall(WeaponBallUsrd usrd)
	{
		DictionarySetOrAdd(s_cWeaponBalls, usrd.ID, usrd);
	}
	
	/// <summary>
	/// 武器ボールデータ取得
	/// </summary>
	/// <returns>The weapon ball.</returns>
	/// <param name="strID">ID.</param>
	public static WeaponBallUsrd GetWeaponBall(string strID)
	{
		if( String.IsNullOrEmpty( strID ) )
		{
			return null;
		}

		WeaponBallUsrd ret = null;
		if(s_cWeaponBalls.TryGetValue(strID, out ret)){
			return ret;
		}else{
			return null;
		}
	}

	/// <summary>
	/// 武器ボールのリストを返す
	/// </summary>
	/// <returns>The weapon ball list.</returns>
	static public Dictionary<string, WeaponBallUsrd> GetWeaponBallList()
	{
		// Returns the live dictionary. Changes made by callers change the owned set.
		return s_cWeaponBalls;
	}
#endregion (武器ボールマネージャ？)
#region スキルアイテムマネージャ


	/// <summary>
	/// スキルアイテム初期化
	/// </summary>
	static public void ClearSkillItems()
	{
		s_cSkillItems.Clear();
	}

	/// <summary>
	/// スキルアイテム削除
	/// </summary>
	/// <param name="id">ID.</param>
	static public void RemoveSkillItem(string id)
	{
		s_cSkillItems.Remove(id);
	}

	/// <summary>
	/// スキルアイテム設定
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	static public void SetSkillItem(SkillItemUsrd usrd)
	{
		DictionarySetOrAdd(s_cSkillItems, usrd.ID, usrd);
	}

	/// <summary>
	/// スキルアイテムデータ取得
	/// </summary>
	/// <returns>The skill item.</returns>
	/// <param name="strID">ID.</param>
	public static SkillItemUsrd GetSkillItem(string strID)
	{
		if( String.IsNullOrEmpty( strID ) )
		{
			return null;
		}

		SkillItemUsrd ret = null;
		if(s_cSkillItems.TryGetValue(strID, out ret)){
			return ret;
		}else{
			return null;
		}
	}

	/// <summary>
	/// スキルアイテムのリストを返す
	/// </summary>
	/// <returns>The skill item list.</returns>
	public static Dictionary<string, SkillItemUsrd> GetSkillItemList()
	{
		// Also the live dictionary.
		return s_cSkillItems;
	}
#endregion (スキルアイテムマネージャ？)
	
	//屋台データ全体セット・解放度データは外で持つ
	
	/// <summary>
	/// 屋台データセット
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetStallStatusUsrd(StallStatusUsrd usrd)
	{
		s_cStallStatus = usrd;
	}
	
	/// <summary>
	/// 屋台データ取得
	/// </summary>
	/// <returns>The stall status usrd.</returns>
	public static StallStatusUsrd GetStallStatusUsrd()
	{
		return s_cStallStatus;
	}
	
	/// <summary>
	/// 屋台ステータスのバージョン取得
	/// </summary>
	/// <returns>The  ステータス usrd version.</returns>
	public static int GetStallStatusUsrdVersion()
	{
		return s_cStallStatus.Version;
	}
	
	//屋台データ
	
	/// <summary>
	/// 屋台体力加算値取得
	/// </summary>
	/// <returns>The stall life.</returns>
	public static int GetStallLife() 
	{
		return s_cStallStatus.plusLife;
	}
	
	/// <summary>
	/// 屋台種類取得
	/// </summary>
	/// <returns>The stall I.</returns>
	public static int GetStallType()
	{
		return s_cStallStatus.stallType;
	}
	
	/// <summary>
	/// 塗装色取得
	/// </summary>
	/// <returns>The stall paint.</returns>
	public static int GetStallPaint()
	{
		return s_cStallStatus.stallPaint;
	}
	
	/// <summary>
	/// 装備してる前方武器を返す
	/// </summary>
	/// <returns>The current stall weapon.</returns>
	public static StallWeaponUsrd GetCurrentStallWeaponF()
	{
		// Slot 0 is the front weapon and slot 1 the rear. The ID may not match any owned weapon,
		// in which case null is returned.
		return GetStallWeapon(s_cStallStatus.stallWeapon[0]);	//nullになってるかもしれない
	}
	
	/// <summary>
	/// 装備してる後方武器を返す
	/// </summary>
	/// <returns>The current stall weapon R.</returns>
	public static StallWeaponUsrd GetCurrentStallWeaponR()
	{
		return GetStallWeapon(s_cStallStatus.stallWeapon[1]);	//nullになってるかもしれない
	}
	
	
	//持ち物全体セット・解放度データは外で持つ
	
	/// <summary>
	/// 屋台持ち物セット
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetStallCustomUsrd(StallCustomUsrd usrd)
	{
		s_cStallCustom = usrd;
	}
	
	
	//屋台持ち物アクセッサー
	
	public static StallCustomUsrd GetStallCustomUsrd()
	{
		return s_cStallCustom;
	}

#region 保有
	/// <summary>
	/// 保有してるかどうかを返す(種類)
	/// </summary>
	/// <returns><c>true</c>, if stall type owned was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetStallTypeOwned(int index)
	{
		return BitFlagUtil.Get(s_cStallCustom.stallTypeFlags, index);
	}


	/// <summary>
	/// 保有してるかどうかを返す(ペイント)
	/// </summary>
	/// <returns><c>true</c>, if stall paint owned was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetStallPaintOwned(int index)
	{
		return BitFlagUtil.Get(s_cStallCustom.stallPaintFlags, index);
	}

#endregion
#region 解放度

	/// <summary>
	/// 解除度（出現フラグ）を返す(種類)
	/// </summary>
	/// <returns><c>true</c>, if stall type unlock was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetStallTypeUnlock(int index)
	{
		return BitFlagUtil.Get(s_cStallCustom.unlockStallType, index);
	}


	/// <summary>
	/// 解除度（出現フラグ）を返す(ペイント)
	/// </summary>
	/// <returns><c>true</c>, if stall paint unlock was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetStallPaintUnlock(int index)
	{
		return BitFlagUtil.Get(s_cStallCustom.unlockStallPaint, index);
	}

	/// <summary>
	/// 解除度（出現フラグ）を返す(武器)
	/// </summary>
	/// <returns><c>true</c>, if stall weapon unlock was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetStallWeaponUnlock(int index)
	{
		return BitFlagUtil.Get(s_cStallCustom.unlockStallWeapon, index);
	}
#endregion
	
#region 屋台武器データ
	/// <summary>
	/// 屋台武器初期化
	/// </summary>
	static public void ClearStallWeapon()
	{
		s_cStallWeapons.Clear();
	}

	/// <summary>
	/// 屋台武器削除
	/// </summary>
	/// <param name="id">ID.</param>
	static public void RemoveStallWeapon(string id)
	{
		s_cStallWeapons.Remove(id);
	}

	/// <summary>
	/// 屋台武器設定
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	static public void SetStallWeapon(StallWeaponUsrd usrd)
	{
		DictionarySetOrAdd(s_cStallWeapons, usrd.ID, usrd);
	}
	
	/// <summary>
	/// 屋台武器のリストを返す
	/// </summary>
	/// <returns>The stall weapon list.</returns>
	public static List<StallWeaponUsrd> GetStallWeaponList()
	{
		// A copy. Order follows the dictionary and is not guaranteed.
		return new List<StallWeaponUsrd>(s_cStallWeapons.Values);
	}

	/// <summary>
	/// Idで屋台武器を取得するメソッド
	/// </summary>
	/// <returns>The stall weapon.</returns>
	/// <param name="id">Identifier.</param>
	public static StallWeaponUsrd GetStallWeapon(string id)
	{
		if( s_cStallWeapons.ContainsKey( id ) )
		{
			return s_cStallWeapons[ id ];
		}
		return null;
	}
	
#endregion
	
	
#region ゲームの進行状況(QuestProgress)
	
	// ゲームの進行状況
	
	/// <summary>
	/// QuestProgressデータのセット
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetQuestProgressUsrd(QuestProgressUsrd usrd)
	{
		s_QuestProgress = usrd;
	}
	
	/// <summary>
	/// QuestProgressデータ
	/// </summary>
	/// <returns>The quest progress usrd.</returns>
	public static QuestProgressUsrd GetQuestProgressUsrd()
	{
		return s_QuestProgress;
	}
	
	
	/// <summary>
	/// 指定した惑星IDの惑星をクリアしている場合trueを返す
	/// </summary>
	/// <returns><c>true</c>, if planet clear was gotten, <c>false</c> otherwise.</returns>
	/// <param name="nPlanetID">惑星ID</param>
	public static bool GetPlanetClear( int nPlanetID )
	{
		return BitFlagUtil.Get(s_QuestProgress.planetClearFlag, nPlanetID);
	}

	/// <summary>
	/// 指定した惑星IDの惑星をクリアにする
	/// </summary>
	/// <param name="nPlanetID">惑星ID</param>
	public static void SetPlanetClear( int nPlanetID )
	{
		BitFlagUtil.Set(s_QuestProgress.planetClearFlag, nPlanetID, true);
	}
	
	/// <summary>
	/// 惑星が新しくクリアした状態かどうかを返す
	/// </summary>
	/// <returns><c>true</c>, if planet is new, <c>false</c> otherwise.</returns>
	/// <param name="nPlanetID">惑星ID</param>
	public static bool GetPlanetNew( int nPlanetID )
	{
		// Inverted. The planet is new while its stored flag is not set.
		return !BitFlagUtil.Get(s_QuestProgress.planetNewFlag, nPlanetID);
	}
	
	
	
	
	// チャレンジをクリアしたか
	/// <summary>
	/// 指定したチャレンジをクリアしていたらtrueを返す
	/// </summary>
	/// <returns><c>true</c>, if challenge clear was gotten, <c>false</c> otherwise.</returns>
	/// <param name="nChallengeID">チャレンジID</param>
	public static bool GetChallengeClear( int nChallengeID )
	{
		return BitFlagUtil.Get(s_QuestProgress.challengeClearFlag, nChallengeID);
	}

	/// <summary>
	/// 指定したチャレンジを達成済みにする
	/// </summary>
	/// <param name="nChallengeID">チャレンジID</param>
	public static void SetChallengeClear( int nChallengeID )
	{
		BitFlagUtil.Set(s_QuestProgress.challengeClearFlag, nChallengeID, true);
	}
#endregion
	// プレゼントボックス

	/// <summary>
	/// プレゼンストボックスデータ全初期化
	/// </summary>
	public static void ClearPresentBox()
	{
		s_cPresentBox.Clear();
	}

	/// <summary>
	/// プレゼントボックス削除
	/// </summary>
	/// <param name="id">ID.</param>
	public static void RemovePesentBox(string id)
	{
		s_cPresentBox.Remove(id);
	}

	/// <summary>
	/// プレゼントボックスを取得
	/// </summary>
	/// <param name="id">ID.</param>
	public static PresentBoxUsrd GetPresentBox(string id)
	{
		PresentBoxUsrd ret = null;
		if(s_cPresentBox.TryGetValue(id, out ret)){
			return ret;
		}else{
			return null;
		}
	}

	/// <summary>
	/// 所持プレゼント数を取得
	/// </summary>
	/// <returns>The present box count.</returns>
	public static int GetPresentBoxListNum()
	{
		List<PresentBoxUsrd> list = GetPresentBoxList();
		if (list != null) {
			return list.Count;
		}
		return 0;
	}

	/// <summary>
	/// 所持プレゼントリストを取得
	/// </summary>
	/// <returns>The present box list.</returns>
	public static List<PresentBoxUsrd> GetPresentBoxList()
	{
		// A copy of the gifts is passed to normalisation, which merges them. The result count may
		// be lower than the stored count.
		List<PresentBoxUsrd> ret = new List<PresentBoxUsrd>(s_cPresentBox.Values);
		// 結合
		List<PresentBoxUsrd> normalizedList = GameParamUtil.NormalizePresentBoxList( ret );
		return normalizedList;
	}

	/// <summary>
	/// プレゼントボックス設定
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetPresentBox(PresentBoxUsrd usrd)
	{
		DictionarySetOrAdd(s_cPresentBox, usrd.ID, usrd);
	}


#endregion
	/// <summary>
	/// イベント進行状態データ　EventInfoUsrdのセッター
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetEventInfoUsrd(EventInfoUsrd usrd)
	{
		s_cEventInfoUsrd = usrd;
	}
	
	/// <summary>
	/// イベント進行状態データ　EventInfoUsrdのゲッター
	/// </summary>
	/// <returns>The event info usrd.</returns>
	public static EventInfoUsrd GetEventInfoUsrd()
	{
		return s_cEventInfoUsrd;
	}
	
	/// <summary>
	/// イベント記録フラグの取得(フラグは64個まで)　indexは1-64
	/// </summary>
	/// <returns><c>true</c>, if event flag was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetEventFlag(int index)
	{
		return BitFlagUtil.Get(s_cEventInfoUsrd.eventFlag, index);
	}
	
	/// <summary>
	/// イベント状態パラメーターの取得(データは256個まで)　indexは1-256
	/// </summary>
	/// <returns>The event param.</returns>
	/// <param name="nIndex">N index.</param>
	public static int GetEventParam( int nIndex )
	{
		if( 0 < nIndex && nIndex < s_cEventInfoUsrd.eventParam.Length )
		{
			return s_cEventInfoUsrd.eventParam[ nIndex ];
		}
		
		return 0;
	}
	
	/// <summary>
	/// イベント状態パラメーターの取得(データは256個まで)　indexは1-256
	/// </summary>
	/// <returns>The event param.</returns>
	/// <param name="eIndex">N index.</param>
	public static int GetEventParam( EventParamID.EBEPARAM eIndex )
	{
		int nIndex = (int)eIndex;

		if( 0 < nIndex && nIndex < s_cEventInfoUsrd.eventParam.Length )
		{
			return s_cEventInfoUsrd.eventParam[ nIndex ];
		}
		
		return 0;
	}

#region 寿司図鑑データ(各寿司の獲得個数)
	
	/// <summary>
	/// 寿司図鑑データのセッター
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetSushiCollectionUsrd(SushiCollectionUsrd usrd)
	{
		s_cSushiCollectionUsrd = usrd;
	}
	
	/// <summary>
	/// 寿司図鑑データのゲッター
	/// </summary>
	/// <returns>The sushi collection usrd.</returns>
	public static SushiCollectionUsrd GetSushiCollectionUsrd()
	{
		return s_cSushiCollectionUsrd;
	}
	
	/// <summary>
	/// 寿司の獲得状況を獲得した種類数だけ取得する
	/// </summary>
	/// <returns>The sushi collection number.</returns>
	public static int GetSushiCollectionNum()
	{
		int nNum = 0;
		int nMax = 512;

		// Scans IDs 0..511 only.
		for( int i = 0 ; i < nMax ; i++ )
		{
			if(GetSushiCollectionFlag( i ))
			{
				nNum++;
			}
		}
		
		return nNum;
	}
	
	/// <summary>
	/// 寿司の獲得状況(New含め)を獲得した種類数だけ取得する
	/// </summary>
	/// <returns>The sushi collection check number.</returns>
	public static int GetSushiCollectionCheckNum()
	{
		int nNum = 0;
		int nMax = 512;
		
		for( int i = 0 ; i < nMax ; i++ )
		{
			if(GetSushiCollectionCheckFlag( i ))
			{
				nNum++;
			}
		}
		
		return nNum;
	}
	
	/// <summary>
	/// 獲得した寿司IDが一度でも見つかったかどうかを取得する
	/// </summary>
	/// <returns><c>true</c>, if sushi collection flag was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetSushiCollectionFlag(int index)
	{
		return BitFlagUtil.Get(s_cSushiCollectionUsrd.collectionFlag, index);
	}
	
	
	/// <summary>
	/// 獲得した寿司IDがまだ確認されていないかどうか
	/// </summary>
	/// <returns><c>true</c>, if sushi collection check flag was gotten, <c>false</c> otherwise.</returns>
	public static bool GetSushiCollectionCheckFlag(int index)
	{
		return BitFlagUtil.Get(s_cSushiCollectionUsrd.newFlag, index);
	}
	
	/// <summary>
	/// 見つかった寿司IDの報酬がまだ獲得されていないかどうか
	/// </summary>
	/// <returns><c>true</c>, if sushi collection reward flag was gotten, <c>false</c> otherwise.</returns>
	public static bool GetSushiCollectionRewardFlag(int index)
	{
		return BitFlagUtil.Get(s_cSushiCollectionUsrd.rewardFlag, index);
	}
	
	/// <summary>
	/// 受け取っていない寿司ボーナスがあるか
	/// </summary>
	/// <returns><c>true</c>, if sushi collection reward exist flag was gotten, <c>false</c> otherwise.</returns>
	public static bool GetSushiCollectionRewardExistFlag()
	{
		bool bFlag = false;
		
		int nNum = 0;
		int nMax = 0;
		
		nMax = GetSushiCollectionNum();
		// One reward slot opens for every 10 collected kinds. For example, 25 kinds gives slots 0
		// and 1, and fewer than 10 means none.
		nMax /= 10;
		if(nMax <= 0)
		{
			return false;
		}
		
		
		// Returns true at the first open slot whose reward flag is not set.
		for( int i = 0 ; i < nMax ; i++ )
		{
			bFlag = GetSushiCollectionRewardFlag( i );
			if(!bFlag)
			{
				return true;
			}
		}
		
		return false;
	}
#endregion
#region 敵図鑑(各生き物攻撃別の獲得個数)
	/// <summary>
	/// 敵図鑑データのセッター
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetEnemyCollectionUsrd(EnemyCollectionUsrd usrd)
	{
		s_cEnemyCollectionUsrd = usrd;
	}
	
	/// <summary>
	/// 敵図鑑データのゲッター
	/// </summary>
	/// <returns>The enemy collection usrd.</returns>
	public static EnemyCollectionUsrd GetEnemyCollectionUsrd()
	{
		return s_cEnemyCollectionUsrd;
	}
	
	/// <summary>
	/// 倒した敵の種類数を獲得した種類数だけ取得する
	/// </summary>
	/// <returns>The Enemy collection number.</returns>
	public static int GetEnemyCollectionNum()
	{
		int nNum = 0;
		int nMax = 512;
		
		for( int i = 0 ; i < nMax ; i++ )
		{
			if(GetEnemyCollectionFlag( i ))
			{
				nNum++;
			}
		}
		
		return nNum;
	}
	
	/// <summary>
	/// 倒した敵の種類数を(New含め)を獲得した種類数だけ取得する
	/// </summary>
	/// <returns>The enemy collection check number.</returns>
	public static int GetEnemyCollectionCheckNum()
	{
		int nNum = 0;
		int nMax = 512;
		
		for( int i = 0 ; i < nMax ; i++ )
		{
			if(GetEnemyCollectionCheckFlag( i ))
			{
				nNum++;
			}
		}
		
		return nNum;
	}
	
	
	/// <summary>
	/// 倒した敵IDが一度でも見つかったかどうかを取得する
	/// </summary>
	/// <returns><c>true</c>, if Enemy collection flag was gotten, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public static bool GetEnemyCollectionFlag(int index)
	{
		return BitFlagUtil.Get(s_cEnemyCollectionUsrd.collectionFlag, index);
	}
	
	
	/// <summary>
	/// 倒した敵IDがまだ確認されていないかどうか
	/// </summary>
	/// <returns><c>true</c>, if enemy collection check flag was gotten, <c>false</c> otherwise.</returns>
	public static bool GetEnemyCollectionCheckFlag(int index)
	{
		return BitFlagUtil.Get(s_cEnemyCollectionUsrd.newFlag, index);
	}
	
	/// <summary>
	/// 見つかった敵IDの報酬がまだ獲得されていないかどうか
	/// </summary>
	/// <returns><c>true</c>, if enemy collection reward flag was gotten, <c>false</c> otherwise.</returns>
	public static bool GetEnemyCollectionRewardFlag(int index)
	{
		return BitFlagUtil.Get(s_cEnemyCollectionUsrd.rewardFlag, index);
	}
	
	/// <summary>
	/// 受け取っていない敵図鑑ボーナスがあるか
	/// </summary>
	/// <returns><c>true</c>, if enemy collection reward exist flag was gotten, <c>false</c> otherwise.</returns>
	public static bool GetEnemyCollectionRewardExistFlag()
	{
		bool bFlag = false;
		
		int nNum = 0;
		int nMax = 0;
		
		nMax = GetEnemyCollectionNum();
		// Same rule as the sushi reward check: one slot per 10 enemy kinds, and the first slot
		// without its flag set means an unclaimed reward.
		nMax /= 10;
		if(nMax <= 0)
		{
			return false;
		}
		
		
		for( int i = 0 ; i < nMax ; i++ )
		{
			bFlag = GetEnemyCollectionRewardFlag( i );
			if(!bFlag)
			{
				return true;
			}
		}
		
		return false;
	}
#endregion
#region 告知情報データ
	
	/// <summary>
	/// 告知情報データを初期化
	/// </summary>
	public static void ClearInformation()
	{
		s_cInfomationUsrd = new InfomationUsrd[0];
	}
	
	/// <summary>
	/// 告知情報データをセットする
	/// </summary>
	/// <param name="usrd">Usrd.</param>
	public static void SetInformation(InfomationUsrd[] usrd)
	{
		s_cInfomationUsrd = usrd;
	}
	
	/// <summary>
	/// 告知情報データを取得する
	/// </summary>
	public static List<InfomationUsrd> GetInformationList()
	{
		List<InfomationUsrd> ret = new List<InfomationUsrd>(s_cInfomationUsrd);
		// 整列
		ret.Sort(( InfomationUsrd lhs, InfomationUsrd rhs ) =>
		         {
						// Sorted by order first, then by earliest start time when order is equal.
						if (lhs.order != rhs.order) {
							return lhs.order - rhs.order;
						} else {
							// 同じ順番の時には開始時刻の早い順に並び直す
							return (int)(lhs.startTimestamp - rhs.startTimestamp);
						}
				} );
		return ret;
	}
#endregion

	// Dictionaryに要素をAddしたりSetしたりする共通メソッド
	// 存在しないときAdd、あるときSetです
	private static void DictionarySetOrAdd<K,V>(Dictionary<K,V> dic ,K key, V val)
	{
		// Replaces the value for an existing key and adds a missing one, so it never throws on a
		// duplicate key.
		if(dic.ContainsKey(key)){
			dic[key] = val;
		}else{
			dic.Add(key,val);
		}
	}
#endregion
}
