/*
 * Records in-game triggers for bust-up events and turns them into event ids to start. Each trigger
 * kind has a check flag and an enable flag. InitCheckFlag or UpdateCheckFlag fills the check flag
 * from BustupEventManager.EasyIsStartEvent. The Occurrence and Check methods set the enable flag
 * when the check flag is on and no event is playing. CheckStartEventPlay polls the pending kinds
 * in a fixed priority, consumes one and returns the id from EasyCheckStartEvent for the caller to
 * play. The scene-end helpers return an id the same way, while the bool menu helpers go through
 * CheckStartEvent, which looks up the event and plays it at once.
 */
using UnityEngine;

public static class OccurEventUtility
{
    /// <summary>
    /// Refreshes all twelve check flags from the event manager and clears every pending trigger, so
    /// occurrences recorded before this call do not carry into the new play session.
    /// </summary>
    public static void InitCheckFlag()
    {
        // EasyIsStartEvent is asked once per kind here and the answer is cached in the check flag;
        // it is not asked again until UpdateCheckFlag or the next InitCheckFlag.
        s_bCheckGamePlaying = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_PLAYING);			//プレイ中登場確認
        s_bEnableGamePlaying = false;
        
        s_bCheckBossAppear = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_APPEAR);			//ボス登場確認
        s_bEnableBossAppear = false;
        
        s_bCheckUseSkill = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_USE_SKILL);			//スキル効果発動時確認
        s_bEnableUseSkill = false;
        
        s_bCheckGetFood = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_GET_FOOD);			//材料入手確認
        s_bEnableGetFood = false;
        
        s_bCheckSellFood = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_SELL_FOOD);			//売上利益が発生時確認
        s_bEnableSellFood = false;
        
        s_bCheckMeetCustomer = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_MEET_CUSTOMER);		//お客さんの近く通過時確認
        s_bEnableMeetCustomer = false;
        
        s_bCheckDiscoverNest = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_DISCOVER_ENEMY_NEST);		//敵の巣通過時確認
        s_bEnableDiscoverNest = false;
       
        s_bCheckInviteCustomer = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_INVITE_CUSTOMER);		//お客さん一緒に食べた時確認
        s_bEnableInviteCustomer = false;
        
        s_bCheckBossDown = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_DOWN);			//ボス撃破時確認
        s_bEnableBossDown = false;
               
        s_bCheckExecWave = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_EXEC_WAVE);			//ウェーブ開始確認
        s_bEnableExecWave = false;
        
        s_bCheckWarningLife = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_WARNING_LIFE);		//寿司屋の耐久度が危険になった時確認
        s_bEnableWarningLife = false;		
        
        s_bCheckHoldAction = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_HOLD);				//ホールド確認
        s_bEnableHoldAction = false;
    }
    
    /// <summary>
    /// Re-queries a single trigger kind and leaves the other eleven untouched; boot ids without a
    /// case here, such as the menu or game-over ones, are ignored.
    /// </summary>
    public static void UpdateCheckFlag(BustupEventBootID.EBEBOOT eBoot)
    {
        switch(eBoot)
        {
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_PLAYING:
                s_bCheckGamePlaying = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_PLAYING);			//プレイ中登場確認　
                // Only a false answer drops a pending trigger; if the kind is still startable, a
                // trigger recorded earlier survives and can still be picked up by
                // CheckStartEventPlay.
                if(s_bCheckGamePlaying == false)
                {
                    s_bEnableGamePlaying = false;														//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_APPEAR:
                s_bCheckBossAppear = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_APPEAR);			//ボス登場確認　
                if(s_bCheckBossAppear == false)
                {
                    s_bEnableBossAppear = false;												//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_USE_SKILL:
                s_bCheckUseSkill = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_USE_SKILL);			//スキル効果発動時確認　
                if(s_bCheckUseSkill == false)
                {
                    s_bEnableUseSkill = false;														//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_GET_FOOD:
                s_bCheckGetFood = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_GET_FOOD);			//材料入手確認　
                if(s_bCheckGetFood == false)
                {
                    s_bEnableGetFood = false;														//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_SELL_FOOD:
                s_bCheckSellFood = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_SELL_FOOD);			//売上が発生した時確認　
                if(s_bCheckSellFood == false)
                {
                    s_bEnableSellFood = false;														//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_MEET_CUSTOMER:
                s_bCheckMeetCustomer = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_MEET_CUSTOMER);			//客との距離チェック 
                if(s_bCheckMeetCustomer == false)
                {
                    s_bEnableMeetCustomer = false;													//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_DISCOVER_ENEMY_NEST:
                s_bCheckDiscoverNest = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_DISCOVER_ENEMY_NEST);			//敵の巣発見確認　
                if(s_bCheckDiscoverNest == false)
                {
                    s_bEnableDiscoverNest = false;													//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_INVITE_CUSTOMER:
                s_bCheckInviteCustomer = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_INVITE_CUSTOMER);			//お客さん一緒に食べた時確認　
                if(s_bCheckInviteCustomer == false)
                {
                    s_bEnableInviteCustomer = false;												//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_DOWN:
                s_bCheckBossDown = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_DOWN);			//ボス撃破時確認　
                if(s_bCheckBossDown == false)
                {
                    s_bEnableBossDown = false;													//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_EXEC_WAVE:
                s_bCheckExecWave = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_EXEC_WAVE);			//ウェーブ開始確認　
                if(s_bCheckExecWave == false)
                {
                    s_bEnableExecWave = false;													//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_WARNING_LIFE:
                s_bCheckWarningLife = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_WARNING_LIFE);			//寿司屋の耐久度が危険になった時確認　
                if(s_bCheckWarningLife == false)
                {
                    s_bEnableWarningLife = false;													//ONになるまで何もしない
                }
            break;
            
            case BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_HOLD:
                s_bCheckHoldAction = BustupEventManager.EasyIsStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_HOLD);			//ホールド確認　
                if(s_bCheckHoldAction == false)
                {
                    s_bEnableHoldAction = false;												//ONになるまで何もしない
                }
            break;
        }
    }
    
    public static void OccurrenceGamePlaying()
    {
        // Triggers that arrive while an event is playing are discarded, not queued: a skill used
        // during a bust-up scene never starts the skill event afterwards. The same guard opens
        // every Occurrence and Check method below.
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        // Setting the flag is idempotent, so several occurrences before the next
        // CheckStartEventPlay collapse into one pending trigger.
        if (s_bCheckGamePlaying)
        {
            s_bEnableGamePlaying = true;
        }
    }
    
    public static void OccurrenceBossAppear()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        Debug.Log("OccurBossAppear");
        // With the check flag off the trigger is ignored entirely; it is not remembered for a
        // later UpdateCheckFlag that turns the kind back on.
        if (s_bCheckBossAppear)
        {
            s_bEnableBossAppear = true;
        }
    }
    
    public static void OccurrenceBossDown()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckBossDown)
        {
            s_bEnableBossDown = true;
        }
    }
    
    public static void OccurrenceUseSkill()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckUseSkill)
        {
            s_bEnableUseSkill = true;
        }
    }
    
    public static void OccurrenceGetFood()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckGetFood)
        {
            s_bEnableGetFood = true;
        }
    }
    
    public static void OccurrenceSellFood()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckSellFood)
        {
            s_bEnableSellFood = true;
        }
    }
    
    public static void OccurrenceExecWave()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckExecWave)
        {
            s_bEnableExecWave = true;
        }
    }
    
    public static void OccurrenceWarningLife()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckWarningLife)
        {
            s_bEnableWarningLife = true;
        }
    }
    
    /// <summary>
    /// fDistance is compared with a squared threshold, the same scale as the sqrMagnitude test in
    /// CheckDiscoverNest. With the threshold of 9, a value of 6.25 (2.5 units squared) sets the
    /// flag and 12.25 (3.5 units squared) does not.
    /// </summary>
    public static void CheckDiscoverCustomer(float fDistance)
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckMeetCustomer)
        {
            // The test is inclusive, so a value of exactly 9 still sets the flag.
            if(fDistance <= DISCOVER_DISTANCE_SQUARE)
            {
                s_bEnableMeetCustomer = true;
            }
        }
    }
    
    public static void OccurrenceInviteCustomer()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckInviteCustomer)
        {
            s_bEnableInviteCustomer = true;
        }
    }
    
    /// <summary>
    /// vPos is only read here. Nothing is recorded when no player character exists.
    /// </summary>
    public static void CheckDiscoverNest(ref Vector3 vPos)
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckDiscoverNest)
        {
            // The player is fetched on every call, so the test always measures against the
            // player's current position.
            CharaPlayer cPlayer = CharaManager.GetPlayerChara();
        
            if (cPlayer != null)
            {
                // The comparison is inclusive: a nest at (3, 0, 0) with the player at the origin
                // gives a squared length of 9 and still counts as discovered.
                Vector3 diff = vPos - cPlayer.m_vPos;
                if(diff.sqrMagnitude <= DISCOVER_DISTANCE_SQUARE)
                {
                    s_bEnableDiscoverNest = true;
                }
            }
        }
    }
    
    public static void OccurrenceHoldAction()
    {
        if(BustupEventManager.EasyGetPlayEventFlag() == true)	//イベント再生中は更新しない
        {
            return;
        }
        
        if (s_bCheckHoldAction)
        {
            s_bEnableHoldAction = true;
        }
    }
    
    /// <summary>
    /// At most one trigger is served per call, in the order written below. With both the skill and
    /// boss-down triggers pending, the first call returns the skill lookup and the next call the
    /// boss-down one. Each pending flag is cleared before its lookup, so a trigger whose lookup
    /// returns 0 is gone rather than retried on a later call.
    /// </summary>
    public static int CheckStartEventPlay()
    {
        if(s_bCheckGamePlaying && s_bEnableGamePlaying)										
        {
            s_bEnableGamePlaying = false;											
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_PLAYING);
        }
        else if(s_bCheckBossAppear && s_bEnableBossAppear)										
        {
            s_bEnableBossAppear = false;											
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_APPEAR);
        }
        else if(s_bCheckUseSkill && s_bEnableUseSkill)										
        {
           s_bEnableUseSkill = false;												
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_USE_SKILL);
        }
        else if(s_bCheckGetFood && s_bEnableGetFood)										
        {
            s_bEnableGetFood = false;												
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_GET_FOOD);
        }
        else if(s_bCheckSellFood && s_bEnableSellFood)										
        {
            s_bEnableSellFood = false;												
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_SELL_FOOD);
        }
        else if(s_bCheckMeetCustomer && s_bEnableMeetCustomer)									
        {
            s_bEnableMeetCustomer = false;											
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_MEET_CUSTOMER);
        }
        else if (s_bCheckDiscoverNest && s_bEnableDiscoverNest)										
        {
            s_bEnableDiscoverNest = false;										
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_DISCOVER_ENEMY_NEST);
        }
        else if (s_bCheckInviteCustomer && s_bEnableInviteCustomer)										
        {
            s_bEnableInviteCustomer = false;										
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_INVITE_CUSTOMER);
        }
        else if(s_bCheckBossDown && s_bEnableBossDown)										
        {
            // Boss down ranks below the play, boss-appear, skill, food, customer and nest
            // triggers, so when several are pending it is served only after those have been
            // consumed by earlier calls.
            s_bEnableBossDown = false;												
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BOSS_DOWN);
        }
        else if(s_bCheckExecWave && s_bEnableExecWave)										
        {
            s_bEnableExecWave = false;												
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_EXEC_WAVE);
        }
        else if(s_bCheckWarningLife && s_bEnableWarningLife)									
        {
            s_bEnableWarningLife = false;											
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_WARNING_LIFE);	
        }
        else if(s_bCheckHoldAction && s_bEnableHoldAction)										
        {
            // Hold is the lowest priority; it is served only on a call where no other trigger is
            // pending.
            s_bEnableHoldAction = false;												
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_HOLD);	
        }
        // 0 when nothing is pending, the same value CheckStartEvent reads as no event.
        return 0;
    }

    /// <summary>
    /// Picks exactly one game-over cause: the first that holds in the order time over, player dead,
    /// stall life at or below zero, retire. If none holds, the generic failure event is looked up.
    /// The id is returned without being played.
    /// </summary>
    public static int CheckStartEventGameOver()
    {
        if (SceneAction.CheckTimeOver() == true)
        {
            // Time over wins even if the player is also dead or the stall has broken at the same
            // moment.
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_TIME_OVER);
        }
        else if (CharaManager.IsPlayerDead() == true)
        {
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_PLAYER_DEAD);
        }
        else if (GameParam.GetSushiStallLife() <= 0)
        {
            // A stall life of exactly 0 already counts as broken, and negative values do too.
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_STALL_BREAK);
        }
        else if (GameParam.GetRetireFlag() == true)
        {
            return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_RETIRE);
        }
        
        // Reached only when none of the four causes holds.
        return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_FAILED);
    }
    
    /// <summary>
    /// These int helpers only look the event up; starting it with the returned id is left to the
    /// caller, unlike the bool helpers below, which play it at once.
    /// </summary>
    public static int CheckStartEventStart()
    {
        return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_START);
    }

    public static int CheckStartEventResult()
    {
        return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_SUCCESS);
    }
    
    public static int CheckStartEventBeforeResult()
    {
        return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_ACTION_BEFORE_RESULT);
    }
    
    public static int CheckStartEventOpening()
    {
        return BustupEventManager.EasyCheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_OPENING);
    }

    public static bool CheckStartEventWorldSelect()
    {
        // Each bool helper maps one screen to its boot id and starts the event through
        // CheckStartEvent, returning true only when an event was actually started.
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_WORLD_START);
    }

    public static bool CheckStartEventSkillTop()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SKILL_TOP);
    }

    public static bool CheckStartEventSkillEquip()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SKILL_EQUIP);
    }

    public static bool CheckStartEventSkillCompose()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SKILL_COMPOSE);
    }

    public static bool CheckStartEventWeaponTop()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_WEAPON_TOP);
    }

    public static bool CheckStartEventWeaponEquip()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_WEAPON_EQUIP);
    }

    public static bool CheckStartEventWeaponCompose()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_WEAPON_COMPOSE);
    }

    public static bool CheckStartEventStallCustomize()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_STALL_CUSTOMIZE);
    }

    public static bool CheckStartEventLotteryTop()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_LOTTERY_TOP);
    }

    /// <summary>
    /// The character id is written to the shared field before the lookup and stays there until the
    /// next lottery call overwrites it; omitting the argument stores 0.
    /// </summary>
    public static bool CheckStartEventLotteryGetChara(int nGetCharaID = 0)
    {
        // Stored before CheckStartEvent runs, so the value is already in place when the event is
        // played.
        s_nLotteryGetChara = nGetCharaID;
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_LOTTERY_GET_CHARA);
    }

    public static bool CheckStartEventLotteryDoublebook(int nGetCharaID = 0)
    {
        // Uses the same field as the get-chara helper, so whichever of the two ran last decides
        // its value.
        s_nLotteryGetChara = nGetCharaID;
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_LOTTERY_DOUBLEBOOK);
    }

    public static bool CheckStartEventShopTop()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SHOP_TOP);
    }

    public static bool CheckStartEventSelectLockPlanet()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SELECT_LOCK_PLANET);
    }

    public static bool CheckStartEventSelectChallenge()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SELECT_CHALLENGE_LIST);
    }

    public static bool CheckStartEventSelectBoostItem()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_SELECT_BOOST_ITEM);
    }

    public static bool CheckStartEventStatusTop()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_STATUS_TOP);
    }

    public static bool CheckStartEventGalaxyChange()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_GALAXY_CHANGE);
    }

    public static bool CheckStartEventBeforeGalaxyChange()
    {
        return CheckStartEvent(BustupEventBootID.EBEBOOT.eBEBOOT_BEFORE_GALAXY_CHANGE);
    }

    /// <summary>
    /// Looks up the event for eBoot and plays it immediately when the id is positive, returning
    /// true; a zero or negative id plays nothing and returns false.
    /// </summary>
    public static bool CheckStartEvent(BustupEventBootID.EBEBOOT eBoot)
    {
        int cid = BustupEventManager.EasyCheckStartEvent(eBoot);
        // Only positive ids are played; 0, which CheckStartEventPlay also returns when nothing is
        // pending, means no event here.
        if (cid > 0)
        {
            BustupEventManager.EasyPlayEvent(cid, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// True once no bust-up event is playing, so a caller that started one can poll this to wait
    /// for it to end.
    /// </summary>
    public static bool CheckFinishEvent()
    {
        return BustupEventManager.EasyGetPlayEventFlag() == false;
    }
    
    //========================================================================================
    
    public static bool  s_bEnableGamePlaying = false;
    /// <summary>
    /// Pending-trigger flags. The Occurrence and Check methods set them, and CheckStartEventPlay
    /// consumes them one at a time. InitCheckFlag clears them, as does UpdateCheckFlag when the
    /// kind stops being startable.
    /// </summary>
    public static bool  s_bEnableBossAppear = false;
    public static bool  s_bEnableUseSkill = false;
    public static bool  s_bEnableGetFood = false;
    public static bool  s_bEnableSellFood = false;
    /// <summary>
    /// Character id passed to the last lottery helper call; InitCheckFlag does not clear it.
    /// </summary>
    public static int   s_nLotteryGetChara = 0;
    public static bool  s_bEnableMeetCustomer = false;
    public static bool  s_bEnableDiscoverNest = false;
    public static bool  s_bEnableInviteCustomer = false;
    public static bool  s_bEnableBossDown = false;
    public static bool  s_bEnableExecWave = false;
    public static bool  s_bEnableWarningLife = false;
    public static bool  s_bEnableHoldAction = false;

    /// <summary>
    /// Check flags start true, so triggers are recorded even before InitCheckFlag or
    /// UpdateCheckFlag has queried the event manager.
    /// </summary>
    public static bool  s_bCheckGamePlaying = true;
    public static bool  s_bCheckBossAppear = true;
    public static bool  s_bCheckUseSkill = true;
    public static bool  s_bCheckGetFood = true;
    public static bool  s_bCheckSellFood = true;
    public static bool  s_bCheckMeetCustomer = true;
    public static bool  s_bCheckDiscoverNest = true;
    public static bool  s_bCheckInviteCustomer = true;
    public static bool  s_bCheckBossDown = true;
    public static bool  s_bCheckExecWave = true;
    public static bool  s_bCheckWarningLife = true;
    public static bool  s_bCheckHoldAction = true;

    
    /// <summary>
    /// Squared distance shared by the nest and customer discovery tests, giving an effective radius
    /// of 3 units.
    /// </summary>
    public const float  DISCOVER_DISTANCE_SQUARE	= 9.0f;				//敵の巣発見と客発見の距離
}
