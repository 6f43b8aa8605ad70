//----------------------------------------------------------------------------
/*!
	@file	KiiCmdClearQuest.cs
	@brief	惑星クリア.
	@date			2013/09/23
	@date updated	2013/11/11
*/
//----------------------------------------------------------------------------

public class		KiiCmdClearQuest	: KiiCmdOpExec
{
	//========================================================================
	//		PrivateVariable.
	//========================================================================
	#region PrivateVariable.

	private int								m_QuestMstID;		//!<	クエストマスタID.
	/// <summary>
	/// Supplies the character's new exp and level, the base game money, the rewards, and the event,
	/// enemy and sushi IDs used in CreateSendDto.
	/// </summary>
	private ResultEntity					m_ResultEntity;		//!<	リザルトエンティティ.

	#endregion	// PrivateVariable.

	//========================================================================
	//		PublicMethod.
	//========================================================================
	#region PublicMethod.

	//----------------------------------------------------
	//!	@brief	指定した惑星クエストマスタIDをクリアする.
	//----------------------------------------------------
	public		KiiCmdClearQuest( int questMstID, ResultEntity resultEntity )
	{
		m_QuestMstID	= questMstID;
		m_ResultEntity	= resultEntity;
	}

	#endregion	// PublicMethod.

	//========================================================================
	//		ProtectedMethod.
	//========================================================================
	#region ProtectedMethod.

	//----------------------------------------------------
	//!	@brief	送信DTOを作成する.
	//! @param	送信DTO.
	//! @return	APIResult.
	//----------------------------------------------------
	protected	override	EAPI_RESULT	CreateSendDto( out KiiServerCodeDto.Send_ReqOperation sendDto )
	{
		// 送信DTOを作成する.
		sendDto	= new KiiServerCodeDto.Send_ReqOperation( "clear_quest" );

		// 報酬を作成する.
		int			newGameMoney	= m_ResultEntity.m_nGameMoney;
		// Holds the boost items earned in this clear, indexed by the EBOOST_ITEM_TYPE values cast
		// to int. It starts at zero in both slots.
		int[]		newBoostValue	= InitializerUtil.CreateArray<int>( 2, 0 ); 

		// キャラを更新する.
		CharacterUsrd		charaUsrd	= GameParam.GetCharacter( m_ResultEntity.m_strCharaID );

		// The character's exp and level are set to the values from the result entity. They replace
		// the stored values rather than being added to them.
		KiiOpCmd			opCmd		= new KiiOpCmd();
		opCmd.bucket					= KiiDefine.BN_US_CHARACTER;
		opCmd.objId						= charaUsrd.ID;
		opCmd.objVer					= charaUsrd.Version;
		opCmd.opType					= EKIIOP_TYPE.eUPDATE;
		opCmd.requests.Add( "exp",	m_ResultEntity.m_nExp );
		opCmd.requests.Add( "level",	m_ResultEntity.m_nLevel );

		// 操作を追加する.
		sendDto.opList.Add( opCmd );

		// 挑戦ミッションクリア更新用マスタID.
		System.Collections.Generic.List<int>	challengeClearMstIDs	= new System.Collections.Generic.List<int>( 10 );

		// 報酬がそれぞれプレゼントBOXかどうかを判定し、かなったらパラメータを設定する.
		if( m_ResultEntity.m_lstRewardData != null )
		{
			// This suffix keeps weapon-ball object IDs apart when they share a server time. It
			// advances for every reward that is not sent to the present box, so suffixes can skip.
			// For example, with rewards [money, ball, ball] the balls get suffixes 1 and 2.
			int		addBallIndex	= 0;

			foreach( var reward in m_ResultEntity.m_lstRewardData )
			{
				// 挑戦ミッションだったら更新予約.
				if( reward.m_eReason == EREWARD_REASON.CHALLENGE )
				{
					// Challenge IDs are recorded before the present-box check, so they are flagged
					// as cleared even when their reward goes to the present box.
					challengeClearMstIDs.Add( reward.m_nID );
				}

				// プレゼントに追加.
				if( AddRewardToPresentBox( sendDto, reward ) )
				{
					// This skips both the local additions and addBallIndex++, so a present-box
					// reward never reaches the user data directly.
					continue;
				}

				// パラメータ設定処理.
				switch( reward.m_eType )
				{
				// Money from rewards is added on top of the base m_nGameMoney. The sum is used
				// both for the balance and for the KPI.
				case EGIFT_TYPE.GAME_MONEY:
					newGameMoney		+= reward.m_nNum;
					break;

				case EGIFT_TYPE.BOOST_EXPERIENCE_TWO:
					newBoostValue[(int)EBOOST_ITEM_TYPE.eEXP_X2]			+= reward.m_nNum;
					break;

				case EGIFT_TYPE.BOOST_MONEY_TWO:
					newBoostValue[(int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2]		+= reward.m_nNum;
					break;

				case EGIFT_TYPE.GAME_WEAPON_BALL:
					// ウェポンボールの設定.
					KiiOpCmd	createOpCmd2			= new KiiOpCmd();
					createOpCmd2.bucket					= KiiDefine.BN_US_WEAPON_BALL;
					// The ID is built as prefix + server time + addBallIndex, for example prefix +
					// "1234" + "2".
					createOpCmd2.objId					= KiiDefine.OI_PREFIX_WEAPON_BALL + GameParam.GetServerTime().ToString() + addBallIndex.ToString();
					// Version 0 goes with a create operation, because the object does not exist
					// yet.
					createOpCmd2.objVer					= 0;
					createOpCmd2.opType					= EKIIOP_TYPE.eCREATE;
					createOpCmd2.requests.Add( "attack",		reward.m_cWeaponBall.m_cWeaponBallUsrd.attack );
					createOpCmd2.requests.Add( "weight",		reward.m_cWeaponBall.m_cWeaponBallUsrd.weight );
					createOpCmd2.requests.Add( "attr",			reward.m_cWeaponBall.m_cWeaponBallUsrd.attr );
					createOpCmd2.requests.Add( "attrPower",		reward.m_cWeaponBall.m_cWeaponBallUsrd.attrPower );
					createOpCmd2.requests.Add( "mixCount",		reward.m_cWeaponBall.m_cWeaponBallUsrd.mixCount );
					createOpCmd2.requests.Add( "mixLimit",		reward.m_cWeaponBall.m_cWeaponBallUsrd.mixLimit );
					// An empty charaID leaves the new ball attached to no character.
					createOpCmd2.requests.Add( "charaID",		string.Empty );
					sendDto.opList.Add( createOpCmd2 );
					break;
				}
				// 次へ.
				addBallIndex++;
			}
		}

		// 惑星進行ユーザデータ.
		QuestProgressUsrd	questProgrUsrd		= GameParam.GetQuestProgressUsrd();

		// ビットフラグに設定する.
		byte[]				newFlag				= questProgrUsrd.planetClearFlag.Clone() as byte[];
		// Both flag arrays are cloned, so the cached quest progress is left unchanged. Both fields
		// go out in one update op.
		byte[]				challengeNewFlag	= questProgrUsrd.challengeClearFlag.Clone() as byte[];

		// The cleared quest's bit is set, and so is one bit for each challenge recorded in the
		// reward loop.
		BitFlagUtil.Set( newFlag, m_QuestMstID, true );
		for( int i = 0; i < challengeClearMstIDs.Count; i++ )
		{
			BitFlagUtil.Set( challengeNewFlag, challengeClearMstIDs[i], true );
		}

		// 操作を作成する.
		KiiOpCmd			opCmd2				= new KiiOpCmd();
		opCmd2.bucket							= KiiDefine.BN_US_QUEST_PROGRESS;
		opCmd2.objId							= KiiDefine.OI_QUEST_PROGRESS;
		opCmd2.objVer							= questProgrUsrd.Version;
		opCmd2.opType							= EKIIOP_TYPE.eUPDATE;
		opCmd2.requests.Add( "planetClearFlag",		newFlag );
		opCmd2.requests.Add( "challengeClearFlag",	challengeNewFlag );


		// 操作を追加する.
		sendDto.opList.Add( opCmd2 );


		// イベントユーザデータ.
		EventInfoUsrd		eventInfoUsrd		= GameParam.GetEventInfoUsrd();
		// This event op is always sent, even when the result entity carries no event IDs.
		byte[]				newEventFlag		= eventInfoUsrd.eventFlag.Clone() as byte[];
		int[]				newEventParam		= eventInfoUsrd.eventParam.Clone() as int[];

		if( m_ResultEntity.m_anEventFlagID != null )
		{
			for( int i = 0; i < m_ResultEntity.m_anEventFlagID.Length; i++ )
			{
				BitFlagUtil.Set( newEventFlag, m_ResultEntity.m_anEventFlagID[i], true );
			}
		}

		// Parameter values are applied only if both arrays exist and their lengths match.
		// Otherwise none of them are applied.
		if( m_ResultEntity.m_anEventParamID		!= null &&
			m_ResultEntity.m_anEventParamValue	!= null &&
			m_ResultEntity.m_anEventParamID.Length == m_ResultEntity.m_anEventParamValue.Length )
		{
			for( int i = 0; i < m_ResultEntity.m_anEventParamID.Length; i++ )
			{
				int		index	= m_ResultEntity.m_anEventParamID[i];

				// An ID at or past the end of eventParam is skipped without error.
				if( index < newEventParam.Length )
				{
					newEventParam[index]	= m_ResultEntity.m_anEventParamValue[i];
				}
			}
		}

		// 操作を作成する.
		KiiOpCmd			opCmd3				= new KiiOpCmd();
		opCmd3.bucket							= KiiDefine.BN_US_EVENT_INFO;
		opCmd3.objId							= KiiDefine.OI_EVENT_INFO;
		opCmd3.objVer							= eventInfoUsrd.Version;
		opCmd3.opType							= EKIIOP_TYPE.eUPDATE;
		opCmd3.requests.Add( "eventFlag",		newEventFlag );
		opCmd3.requests.Add( "eventParam",		newEventParam );

		// 操作を追加する.
		sendDto.opList.Add( opCmd3 );


		// ユーザ基本データ.
		UserBasicUsrd	userBasicUsrd	= GameParam.GetUserBasicUsrd();
		// The sum is clamped to 0..999999999 only when it is written, in the gameMoney request
		// below.
		int				gameMoney		= userBasicUsrd.gameMoney + newGameMoney;
		int[]			boostItem		= userBasicUsrd.boostItemCount.Clone() as int[];

		// Each boost is added and then clamped to 0..999. For example, 998 owned plus 3 earned is
		// 1001, which is stored as 999.
		boostItem[(int)EBOOST_ITEM_TYPE.eEXP_X2]		+= newBoostValue[(int)EBOOST_ITEM_TYPE.eEXP_X2];		// X2経験値.
		boostItem[(int)EBOOST_ITEM_TYPE.eEXP_X2]		 = UnityEngine.Mathf.Clamp( boostItem[(int)EBOOST_ITEM_TYPE.eEXP_X2],		0, 999 );
		boostItem[(int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2]	+= newBoostValue[(int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2];	// X2ゲームマネー.
		boostItem[(int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2]	 = UnityEngine.Mathf.Clamp( boostItem[(int)EBOOST_ITEM_TYPE.eGAME_MONEY_X2],0, 999 );

		// 操作を作成する.
		KiiOpCmd			opCmd4			= new KiiOpCmd();
		opCmd4.bucket						= KiiDefine.BN_US_USER_BASIC;
		opCmd4.objId						= KiiDefine.OI_USER_BASIC;
		opCmd4.objVer						= userBasicUsrd.Version;
		opCmd4.opType						= EKIIOP_TYPE.eUPDATE;
		opCmd4.requests.Add( "gameMoney",		UnityEngine.Mathf.Clamp( gameMoney, 0, 999999999 ) );
		opCmd4.requests.Add( "boostItemCount",	boostItem );

		// 操作を追加する.
		sendDto.opList.Add( opCmd4 );


		// エネミー図鑑ユーザデータ.
		EnemyCollectionUsrd		collectionUsrd	= GameParam.GetEnemyCollectionUsrd();
		// No enemy collection op is sent if the cached flags are null or the result has no enemy
		// IDs. An empty ID array still sends the flags unchanged.
		if( collectionUsrd.collectionFlag != null )
		{
			byte[]	newCollectionFlag	= collectionUsrd.collectionFlag.Clone() as byte[];

			if( m_ResultEntity.m_anEnemyCollectionID != null )
			{
				for( int i = 0; i < m_ResultEntity.m_anEnemyCollectionID.Length; ++i )
				{
					BitFlagUtil.Set( newCollectionFlag, m_ResultEntity.m_anEnemyCollectionID[i], true );
				}

				// 操作を作成する.
				KiiOpCmd			opCmd5			= new KiiOpCmd();
				opCmd5.bucket						= KiiDefine.BN_US_COLLECTION_ENEMY;
				opCmd5.objId						= KiiDefine.OI_COLLECTION_ENEMY;
				opCmd5.objVer						= collectionUsrd.Version;
				opCmd5.opType						= EKIIOP_TYPE.eUPDATE;
				opCmd5.requests.Add( "collectionFlag",	newCollectionFlag );

				// 操作を追加する.
				sendDto.opList.Add( opCmd5 );
			}
		}


		// 寿司図鑑ユーザデータ.
		SushiCollectionUsrd		sushiCollectionUsrd	= GameParam.GetSushiCollectionUsrd();
		// The same rule holds for sushi: null flags or null IDs mean no op, and an empty array
		// sends the flags unchanged.
		if( sushiCollectionUsrd.collectionFlag != null )
		{
			byte[]	newCollectionFlag	= sushiCollectionUsrd.collectionFlag.Clone() as byte[];

			if( m_ResultEntity.m_anSushiCollectionID != null )
			{
				for( int i = 0; i < m_ResultEntity.m_anSushiCollectionID.Length; ++i )
				{
					BitFlagUtil.Set( newCollectionFlag, m_ResultEntity.m_anSushiCollectionID[i], true );
				}

				// 操作を作成する.
				KiiOpCmd			opCmd6			= new KiiOpCmd();
				opCmd6.bucket						= KiiDefine.BN_US_COLLECTION_SUSHI;
				opCmd6.objId						= KiiDefine.OI_COLLECTION_SUSHI;
				opCmd6.objVer						= sushiCollectionUsrd.Version;
				opCmd6.opType						= EKIIOP_TYPE.eUPDATE;
				opCmd6.requests.Add( "collectionFlag",	newCollectionFlag );


				// 操作を追加する.
				sendDto.opList.Add( opCmd6 );
			}
		}


		// 計測処理.

		KpiDefine.KpiArgQuestClear	arg		= new KpiDefine.KpiArgQuestClear();

		KpiUtil.SetupQuestArg( arg, m_QuestMstID );

		// The KPI money is newGameMoney: the base money plus the money rewards that were not sent
		// to the present box.
		arg.get_game_money	= newGameMoney;

		int		getExp	= 0;
		CharacterUsrd	characterUsrd	= GameParam.GetCharacter( m_ResultEntity.m_strCharaID );
		if( characterUsrd != null )
		{
			// Cached exp is not changed by this method, so the difference is what this clear
			// added. For example, a cached 1200 and a result of 1500 report 300. If the character
			// is not found, the value is 0.
			getExp	= m_ResultEntity.m_nExp - characterUsrd.exp;
		}
		arg.get_exp			=getExp;

		KpiUtil.SendQuestClear( arg );


		// 成功.
		return	EAPI_RESULT.eSUCCESS_RANGE_MIN;
	}

	//----------------------------------------------------
	//!	@brief	プレゼントBOX追加処理.
	//----------------------------------------------------
	private		bool	AddRewardToPresentBox
	(
		KiiServerCodeDto.Send_ReqOperation	sendDto,
		RewardData							rewardData
	)
	{
		// 挑戦クリア報酬かどうか.
		if( rewardData.m_eReason != EREWARD_REASON.CHALLENGE )
		{
			// Only challenge rewards can go to the present box. All other rewards are applied
			// directly by the caller.
			return	false;
		}

		// プレゼントに入れるタイプ.
		//	・ゲームマネー.
		//	・ブーストX2経験値.
		//	・ブーストX2ゲームマネー.
		//	・無料PaidPoint.
		if( rewardData.m_eType == EGIFT_TYPE.GAME_MONEY ||
			rewardData.m_eType == EGIFT_TYPE.BOOST_EXPERIENCE_TWO ||
			rewardData.m_eType == EGIFT_TYPE.BOOST_MONEY_TWO )
		{
			// プレゼント追加.

			// 操作を作成する.
			KiiOpCmd			opCmd		= new KiiOpCmd();
			opCmd.bucket					= KiiDefine.BN_US_USER_PRESENTBOX_TBL;
			// The object ID is made from the mission ID, so there is one present-box entry per
			// mission reward.
			opCmd.objId						= "mission_" + rewardData.m_nID;
			opCmd.opType					= EKIIOP_TYPE.eCREATE;
			opCmd.requests.Add( "message",			GetMissionRewardMessage( rewardData.m_nID ) );
			opCmd.requests.Add( "presentType",		rewardData.m_eType );
			// The reward amount travels as a one-element array.
			opCmd.requests.Add( "presentParams",	new int[]{ rewardData.m_nNum } );
			opCmd.requests.Add( "sendKiiUserID",	string.Empty );
			opCmd.requests.Add( "sendReason",		EGIFT_SEND_REASON.QUEST );
			opCmd.requests.Add( "sendDate",			GameParam.GetServerTime() );
			opCmd.requests.Add( "openLimit",		true );
			opCmd.requests.Add( "deleteDate",		0 );
			opCmd.requests.Add( "deleteReason",		EGIFT_DELETE_REASON.UNOPEN );

			// 操作を追加する.
			sendDto.opList.Add( opCmd );

			// この関数内の処理呼び出し元で加算処理をスキップさせたいので、戻り値を返して成功確定させる.
			return	true;
		}
		else
		if( rewardData.m_eType == EGIFT_TYPE.PAID_POINT_FREE )
		{
			// Free paid points are sent as the present ID only. No amount is added on the client
			// side.
			KiiOpBase		opBase		= new KiiOpBase();		// サーバコードで実際の処理を行うので通常はKiiOpCmdを使用.
			opBase.opType				= EKIIOP_TYPE.ePAIDPOINT;
			opBase.requests.Add( "paidPointPresentID", rewardData.m_nPresentID );
			sendDto.opList.Add( opBase );

			// この関数内の処理呼び出し元で加算処理をスキップさせたいので、戻り値を返して成功確定させる.
			return	true;
		}

		// 失敗.
		return	false;
	}

	//----------------------------------------------------
	//!	@brief	ミッションリワードメッセージを取得.
	//----------------------------------------------------
	private	string	GetMissionRewardMessage
	(
		int		missionID
	)
	{
		// GalaxyManagerが取得できない場合は空の文字列を返す.
		GalaxyManager	galaxyManager	= GalaxyManager.s_cInstance;
		// Without a GalaxyManager the message falls back to an empty string.
		if( galaxyManager == null )
		{
			return	string.Empty;
		}

		// チャレンジIDを取得する.
		int		challengeSetID		= 0;
		// Both IDs start at 0 and are filled by reference from the mission's unique ID.
		int		challengeStatusID	= 0;
		galaxyManager.GetChallengeIDFromUniqueID( missionID, ref challengeSetID, ref challengeStatusID );

		// チャレンジセット名IDを取得する.
		int		textIDChallengeSetName	= galaxyManager.GetChallengeSetNameID( challengeSetID );

		// チャレンジセット名と送信メッセージを取得する.
		string	strChallengeSetName		= GameText.EasyGetText( textIDChallengeSetName );
		string	strSendMessage			= GameText.EasyGetText( EGAMETEXT.CHALLENGE_REWARD_GIFTNAME );

		// どちらかが空の場合は空の文字列を返す.
		if( string.IsNullOrEmpty( strChallengeSetName ) ||
			string.IsNullOrEmpty( strSendMessage ) )
		{
			// A missing set name or template gives an empty message instead of a partial one.
			return	string.Empty;
		}

		// 送信メッセージ中の<challenge_name>を
		// チャレンジセット名で置換して返す.
		return	strSendMessage.Replace( "<challenge_name>", strChallengeSetName );
	}

	#endregion	// ProtectedMethod.
}
