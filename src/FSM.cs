/// <summary>
/// シグナル駆動の状態遷移マシン。
/// A state is a method taking a signal; ChangeState sends EXIT to the old state and ENTER to the
/// new one, Dispatch hands any other signal to the current state.
/// </summary>
public class FSM
{
	/// <summary>
	/// 状態関数。sig には遷移シグナルか呼び出し側のシグナルが来る
	/// </summary>
	public delegate void StateFunction( int sig );

	/// <summary>
	/// The signals are negative because they share switch statements with the callers' own
	/// positive signals (1-4, 16, 48, ...). ENTER -3 and UPDATE -4 are also the values APIManager
	/// declares for itself. The callers name them in four ways; equal names carry equal values.
	/// </summary>
	public const int SIG_EXIT		= -2;	// 状態から抜ける
	public const int SIG_ENTER		= -3;	// 状態に入った
	public const int SIGNAL_UPDATE	= -4;	// 毎更新
	public const int SIG_SUCCESS	= -5;	// 処理成功
	public const int SIG_FAILED		= -6;	// 処理失敗
	public const int SIG_ONERROR	= -7;	// エラー発生

	public const int SIGNAL_INIT	= SIG_ENTER;
	public const int SIGNAL_ENTER	= SIG_ENTER;
	public const int SIGNAL_EXIT	= SIG_EXIT;
	public const int SIGNAL_LEAVE	= SIG_EXIT;

	public const int ON_ENTER		= SIG_ENTER;
	public const int ON_EXIT		= SIG_EXIT;
	public const int ON_EXECUTE		= SIGNAL_UPDATE;

	public enum eSIGNAL
	{
		START	= SIG_ENTER,
		UPDATE	= SIGNAL_UPDATE,
		FINISH	= SIG_EXIT,
		eENTER	= SIG_ENTER,
		eEXIT	= SIG_EXIT,
	}

	private StateFunction	m_CurrentState	= null;	// 現在の状態

	/// <summary>
	/// null before the first ChangeState and after ChangeState(null).
	/// </summary>
	public StateFunction CurrentState
	{
		get { return m_CurrentState; }
	}

	/// <summary>
	/// The new state is current before it gets ENTER, so a state may change state again inside its
	/// ENTER and callers see the new state from there. Changing to the same state re-enters it.
	/// </summary>
	public void ChangeState( StateFunction newState )
	{
		// 旧状態の終了
		StateFunction oldState = m_CurrentState;
		if( oldState != null )
		{
			oldState( SIG_EXIT );
		}

		// 新状態の開始
		m_CurrentState = newState;
		if( newState != null )
		{
			newState( SIG_ENTER );
		}
	}

	/// <summary>
	/// With no current state the signal is dropped.
	/// </summary>
	public void Dispatch( int sig )
	{
		if( m_CurrentState != null )
		{
			m_CurrentState( sig );
		}
	}
}
