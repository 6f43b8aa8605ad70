/*
 * Drives a panel through a fixed cycle with an FSM whose handlers are the State_ methods: sleep,
 * opening, input wait, closing, then sleep again. Open and Close only send signals, and each state
 * ignores signals it does not handle. So Open acts only while asleep, and Close acts only while
 * waiting for input. Update feeds ON_EXECUTE every frame, and the opening and closing states poll
 * the base class's IsAnimationPlaying to know when to move on.
 */
using UnityEngine;

/*
	UIMMBase.cs
	トップ画面用のUIBase。独自性が出てきたら自分たちで用意する。
*/

public class UIMMBase : UIPartsBase
{
	protected const int	SIGNAL_OPEN	= 1;	//オープン
	protected const int	SIGNAL_CLOSE	= 2;	//クローズ

	[SerializeField]
	private	Collider			m_GuardCollider;	//開閉中にガードするコライダ

	private	FSM	m_Fsm		= new FSM();			//状態遷移

	/// <summary>
	/// True from entering an opening or closing state until leaving it. IsInputWait returns its
	/// negation, so it is also true while the panel is asleep.
	/// </summary>
	private	bool	m_IsAnimation;					//開閉中かどうかのフラグ

	//--------------------------------

	/// <summary>
	/// FSMを取得する
	/// </summary>
	protected FSM GetFSM() { return m_Fsm; }

	/// <summary>
	/// オープンアニメーションを開始する
	/// </summary>
	public virtual void Open()
	{
		// Makes sure a current state exists even if Open comes before Awake, so SIGNAL_OPEN
		// reaches State_Sleep, the only handler that accepts it.
		InitFSM();
		m_Fsm.Dispatch( SIGNAL_OPEN );
	}

	/// <summary>
	/// クローズアニメーションを開始する
	/// </summary>
	public virtual void Close()
	{
		// Ignored unless the machine is in State_InputWait, so a Close sent during the opening
		// animation is lost rather than queued.
		m_Fsm.Dispatch( SIGNAL_CLOSE );
	}

	/// <summary>
	/// 入力待ち状態かどうか
	/// </summary>
	public bool IsInputWait()
	{
		return !m_IsAnimation;	//アニメーションが終わったらなら入力待ちと見なす
	}
	
	/// <summary>
	/// 終了状態かどうか
	/// </summary>
	public bool IsEnd()
	{
		// Delegate equality compares target and method, so a fresh delegate over State_Sleep
		// matches the stored one whenever this object is asleep.
		return ( m_Fsm.CurrentState == new FSM.StateFunction( State_Sleep ) );	//Sleep状態なら終了。
	}

	//--------------------------------

	/// <summary>
	/// 起き抜けに呼ばれるわよメソッド
	/// </summary>
	protected override void Awake()
	{
		InitFSM();	//Open()の前はUIManagerクラス経由でOpen()が呼ばれるので

		base.Awake();
	}

	/// <summary>
	/// 毎更新ごとに呼ばれるメソッド
	/// </summary>
	protected virtual void Update()
	{
		m_Fsm.Dispatch( FSM.ON_EXECUTE );	//状態遷移
	}
	
	/// <summary>
	/// 何も表示されていない状態
	/// </summary>
	protected virtual void State_Sleep( int sig )
	{
		switch( sig )
		{
		case FSM.ON_ENTER:
			// Deactivating the object also stops Unity from calling Update, so no ON_EXECUTE
			// arrives while asleep. ON_EXIT turns the object back on before the opening state
			// takes over.
			gameObject.SetActive ( false );
			break;
		case FSM.ON_EXIT:
			gameObject.SetActive ( true );
			break;
		case SIGNAL_OPEN:
			m_Fsm.ChangeState( State_Open );
			break;
		}
	}
	
	/// <summary>
	/// オープン状態
	/// </summary>
	protected virtual void State_Open( int sig )
	{
		switch( sig )
		{
		case FSM.ON_ENTER:	//状態遷移直後に来る
			m_IsAnimation = true;
			// The guard collider stays on for the whole animation, and ON_EXIT turns it off again
			// however the state is left.
			EnableGuard( true );
			ChangeState( STATE.Open );
			break;
		case FSM.ON_EXIT:	//状態遷移直前に来る
			m_IsAnimation = false;
			EnableGuard( false );
			break;
		case FSM.ON_EXECUTE:	//状態遷移中は毎更新ここに来る
			if( !IsAnimationPlaying() )
			{
				m_Fsm.ChangeState( State_InputWait );	//アニメーションが終了したら入力待ち状態に遷移する
			}
			break;
		}
	}

	/// <summary>
	/// クローズ状態
	/// </summary>
	protected virtual void State_Close( int sig )
	{
		switch( sig )
		{
		case FSM.ON_ENTER:
			m_IsAnimation = true;
			EnableGuard( true );
			ChangeState( STATE.Close );
			break;
		case FSM.ON_EXIT:
			m_IsAnimation = false;
			EnableGuard( false );
			break;
		case FSM.ON_EXECUTE:
			if( !IsAnimationPlaying() )
			{
				m_Fsm.ChangeState( State_Sleep );
			}
			break;
		}
	}
	
	/// <summary>
	/// 入力待ち状態
	/// </summary>
	protected virtual void State_InputWait( int sig )
	{
		switch( sig )
		{
		case SIGNAL_CLOSE:	//クローズ要求が来たら
			m_Fsm.ChangeState( State_Close );	//クローズ状態へ遷移
			break;
		}
	}

	/// <summary>
	/// 状態の初期化
	/// </summary>
	private void InitFSM()
	{
		// Sets Sleep only when no state exists, so the second call made from Open does not reset a
		// cycle that is already running.
		if( m_Fsm.CurrentState == null )
		{
			m_Fsm.ChangeState( State_Sleep );
		}
	}
	
	/// <summary>
	/// コライダのガードを有効化する
	/// </summary>
	private void EnableGuard( bool isEnable )
	{
		if( m_GuardCollider != null )
		{
			m_GuardCollider.enabled = isEnable;
		}
	}
}
