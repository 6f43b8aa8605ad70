/*
 * Shows queued mascot info messages in two independent lanes, top and bottom. Each lane keeps a
 * priority-sorted list, and only its head is shown: open clip, then m_cViewTime seconds of
 * display, then close clip, then removal. Adding a message re-sorts that lane and restarts every
 * entry's display steps. The view type value indexes the sprite, label and animation arrays, so
 * each lane expects its own entry in all three.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//	テキストの表示位置
public	enum ETEXT_VIEW_TYPE
{
	eTOP,
	eBOTTOM,
	eCENTER,
	eMAX
};

public class UIGameInfo : UIPartsBase
{
	/// <summary>
	/// m_bStart and m_bEnd track the head entry's progress through open and close. m_fTime counts
	/// display time after the open clip ends.
	/// </summary>
	public class InfoData
	{
		public int			m_nTextID		= 0;
		public int			m_nPriority		= 0;		//優先度
		public int			m_nViewType		= 0;		//表示位置（上、下）
		public float		m_fTime			= 0;		//表示時間計測
		public	string		m_cMascotType	= string.Empty;//マスコットのタイプ
		public	bool		m_bStart		= false;
		public	bool		m_bEnd			= false;
	};
	//優先度順にソート
	void ListSort( ETEXT_VIEW_TYPE nType )
	{
		//	IComparer実装の比較メソッドを作成
		
		switch( nType ){
		// Only the top and bottom lanes are sorted; other view types are ignored.
		case ETEXT_VIEW_TYPE.eTOP:{
			m_lcInfoDataTop.Sort( new MultiKeyComp<InfoData>( s_cComparePriorityTop ) );
			}break;
		case ETEXT_VIEW_TYPE.eBOTTOM:{
			m_lcInfoDataBottom.Sort( new MultiKeyComp<InfoData>( s_cComparePriorityBottom ) );
			}break;
		}
		
	}
	/// <summary>
	/// Negating the difference sorts from highest to lowest priority. For example, priorities 1, 5
	/// and 3 become 5, 3 and 1.
	/// </summary>
	private static Comparison<InfoData> s_cComparePriorityTop = delegate ( InfoData a, InfoData b ) 
	{
		//昇順か降順かで比較値の符号(-)をつける.
		return -( a.m_nPriority - b.m_nPriority );
	};
	private static Comparison<InfoData> s_cComparePriorityBottom = delegate ( InfoData a, InfoData b ) 
	{
		//昇順か降順かで比較値の符号(-)をつける.
		return -( a.m_nPriority - b.m_nPriority );
	};

	[SerializeField] float		m_cViewTime		= 1.0f;	//表示時間
	[SerializeField] UISprite[]		m_cMasctChara	= null;	//マスコットスプライト
	[SerializeField] UILabel[]		m_cInfoLabel	= null;	//テキストラベル
	[SerializeField]
	Animation[]			m_cAnimation	= null;
	
	List<InfoData>		m_lcInfoDataTop    	= new List<InfoData>();
	List<InfoData>		m_lcInfoDataBottom 	= new List<InfoData>();

	public void Update()
	{
	
	Update_Top();
	Update_Bottom();
	
	}
	
	/// <summary>
	/// Runs the top lane's head entry one step per frame.
	/// </summary>
	void	Update_Top()
	{
		//  リストデータが空でなければ
		if( m_lcInfoDataTop.Count != 0 )
		{
			// Fills the head's sprite and label once, when it starts.
			if( !m_lcInfoDataTop[0].m_bStart  )
			{
				//処理がまだ開始されていなければ開始させる.
				m_lcInfoDataTop[0].m_bStart = true;//開始フラグON
				StartAnim( "MascotTop_Open", 0, ETEXT_VIEW_TYPE.eTOP );	//アニメーション開始
				//	データをUIのスプライトとラベルに入れる
				m_cMasctChara[ m_lcInfoDataTop[0].m_nViewType ].spriteName = m_lcInfoDataTop[0].m_cMascotType;//イメージをリストのテキストIDに
				m_cInfoLabel[ m_lcInfoDataTop[0].m_nViewType ].text = "[000000FF]" + GameText.GetInstance().GetText( m_lcInfoDataTop[0].m_nTextID );
			}
			// Display time accrues only after the open clip has run its full length.
			if( EndAnimation( "MascotTop_Open", ETEXT_VIEW_TYPE.eTOP ) ) //Idleが終了したら消す
			{
				//	開始したらそのままアニメーションミス、表示時間を計測する
				m_lcInfoDataTop[0].m_fTime += GlobalParam.s_DeltaTime;
				if( m_lcInfoDataTop[0].m_fTime > m_cViewTime )
				{
					StartAnim("MascotTop_Close", 0, ETEXT_VIEW_TYPE.eTOP);
					m_lcInfoDataTop[0].m_bEnd = true;//終了フラグON
				}
			}	
			// The entry is removed only after its close clip finishes, and the next entry starts
			// on the following frame.
			if( m_lcInfoDataTop[0].m_bEnd && EndAnimation( "MascotTop_Close", ETEXT_VIEW_TYPE.eTOP ) ) //Idleが終了したら消す
			{
				m_lcInfoDataTop.Remove( m_lcInfoDataTop[0] );//リストから削除する
			}
		}
	}
	
	void	Update_Bottom()
	{
		//  リストデータが空でなければ
		if( m_lcInfoDataBottom.Count != 0 )
		{
			if( !m_lcInfoDataBottom[0].m_bStart  )
			{
				//処理がまだ開始されていなければ開始させる.
				m_lcInfoDataBottom[0].m_bStart = true;//開始フラグON
				StartAnim( "MascotBottom_Open", 0, ETEXT_VIEW_TYPE.eBOTTOM );	//アニメーション開始
				//	データをUIのスプライトとラベルに入れる
				m_cMasctChara[ m_lcInfoDataBottom[0].m_nViewType ].spriteName = m_lcInfoDataBottom[0].m_cMascotType;//イメージをリストのテキストIDに
				m_cInfoLabel[ m_lcInfoDataBottom[0].m_nViewType ].text = "[000000FF]" + GameText.GetInstance().GetText( m_lcInfoDataBottom[0].m_nTextID );
			}
			if( EndAnimation( "MascotBottom_Open", ETEXT_VIEW_TYPE.eBOTTOM ) ) //Idleが終了したら消す
			{
				//	開始したらそのままアニメーションミス、表示時間を計測する
				m_lcInfoDataBottom[0].m_fTime += GlobalParam.s_DeltaTime;
				if( m_lcInfoDataBottom[0].m_fTime > m_cViewTime )
				{
					StartAnim("MascotBottom_Close", 0, ETEXT_VIEW_TYPE.eBOTTOM);
					m_lcInfoDataBottom[0].m_bEnd = true;//終了フラグON
				}
			}	
			if( m_lcInfoDataBottom[0].m_bEnd && EndAnimation( "MascotBottom_Close", ETEXT_VIEW_TYPE.eBOTTOM ) ) //Idleが終了したら消す
			{
				m_lcInfoDataBottom.Remove( m_lcInfoDataBottom[0] );//リストから削除する
			}
		}
	}

	/// <summary>
	/// Rewinds the first matching clip in this lane to the given time and plays it, stopping the
	/// lane's other clips.
	/// </summary>
	void	StartAnim( string sAnimaName, float time, ETEXT_VIEW_TYPE nType )
	{
		foreach( AnimationState cState in m_cAnimation[(int)nType] )
		{
			if ( cState.name.Contains( sAnimaName ) )
			{
				cState.time = time;
				m_cAnimation[(int)nType].Stop();
				m_cAnimation[(int)nType].Play( cState.name );
				break;
			}
		}
	}

	/// <summary>
	/// Returns true when no clip in the lane whose name contains the text is still short of its
	/// length. That includes the case where no clip matches.
	/// </summary>
	bool	EndAnimation( string sAnimName, ETEXT_VIEW_TYPE nType )
	{
		foreach( AnimationState cState in m_cAnimation[(int)nType] )
		{
			if ( cState.name.Contains( sAnimName ) )
			{
				if ( cState.length > cState.time )
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Looks up the info data by ID and queues it in its lane. The head may change after sorting,
	/// so every entry's flags and timer are reset. A centre or other view type is not queued.
	/// </summary>
	public	void	SetInfoText( int ActionInfoID )
	{
		ActionInfoDBManger cActionTextDB = ActionInfoDBManger.GetInstance();//アクションテキストDBインスタンス化
		if( cActionTextDB != null )
		{
			//	アクションインフォIDからデータ取得
			ActionInfoData cData = cActionTextDB.GetActionInfoData( ActionInfoID );
			if( GameText.GetInstance() != null )
			{
				//	構造体を用意
				//	テキストデータをインスタンス化した構造体へ入力
				//	InfoData構造愛に必要なデータを追加
				InfoData cInfoData = new InfoData();	
				cInfoData.m_cMascotType = cData.MascotType;
				cInfoData.m_nPriority = cData.Priority;
				cInfoData.m_nTextID = cData.GameTextID;
				cInfoData.m_nViewType = cData.ViewType;
				cInfoData.m_fTime = 0.0f;
				
				//	構造体の種類で比較する
				switch( (ETEXT_VIEW_TYPE)cData.ViewType )
				{
				case ETEXT_VIEW_TYPE.eTOP:
					{
						m_lcInfoDataTop.Add( cInfoData );				//リストに構造体を追加
						ListSort( (ETEXT_VIEW_TYPE)cData.ViewType ); //リストを処理
						for( int cnt = 0; cnt < m_lcInfoDataTop.Count; cnt++ )
						{
							m_lcInfoDataTop[cnt].m_bStart = false;
							m_lcInfoDataTop[cnt].m_bEnd = false;
							m_lcInfoDataTop[cnt].m_fTime = 0.0f;
						}
					}break;
				case ETEXT_VIEW_TYPE.eBOTTOM:
					{
						m_lcInfoDataBottom.Add( cInfoData );				//リストに構造体を追加
						ListSort( (ETEXT_VIEW_TYPE)cData.ViewType ); //リスト処理	
						for( int cnt = 0; cnt < m_lcInfoDataBottom.Count; cnt++ )
						{
							m_lcInfoDataBottom[cnt].m_bStart = false;
							m_lcInfoDataBottom[cnt].m_bEnd = false;
							m_lcInfoDataBottom[cnt].m_fTime = 0.0f;
						}
					}break;
				}
			}
		}
	}
}
