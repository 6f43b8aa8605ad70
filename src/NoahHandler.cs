/*
 * Wraps the Noah SDK. Static Easy methods forward to the single handler instance, which runs
 * coroutines that send a request through Noah.Instance and then poll shared static step fields.
 * When a request is sent, its step moves from eNONE to eREQUEST. The matching On callback parses
 * the JSON reply, sets a success flag and moves the step to eRECIEVE, and the coroutine then stops
 * or resets to eNONE to resend, all within a three-second budget. The Obtavex methods chain these
 * requests, so that connecting, registering the GameParam user ID as GUID and committing come
 * before banners, reviews and deletion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NoahUnity;
public class NoahHandler : MonoBehaviour,NoahHandlerInterface
{
	public const string OBTAVEX_CONSUMER_KEY = "YOUR_NOAH_CONSUMER_KEY";
	public const string OBTAVEX_SECRET_KEY = "YOUR_NOAH_SECRET_KEY";
	public const string OBTAVEX_ACTION_ID = "YOUR_NOAH_ACTION_ID";

	/// <summary>
	/// Used only by Corutine_ConnectAndCommit. For the first three replies both connect and commit
	/// must succeed; after that a successful connect alone ends the loop.
	/// </summary>
	private const int 	DEFAULT_RETRY_NUM = 3;
	/// <summary>
	/// Seconds of summed GlobalParam.s_DeltaTime after which every request loop stops, whether or
	/// not a callback has arrived.
	/// </summary>
	private const float	DEFAULT_REQUEST_TIMEOUT_TIME = 3f;

	//---------------------
	public static NoahHandler s_Instance;
	/// <summary>
	/// Assigning this field directly reaches the SDK only when Start runs; the NoahDebug setter
	/// pushes it at once.
	/// </summary>
	public static bool noahDebug = false;

	public static string app_name = "OBTAVEX";
	/// <summary>
	/// Passed to Noah.Instance.Connect. Awake logs consumer_key and action_id but masks secret_key.
	/// </summary>
	public static string consumer_key = "YOUR_NOAH_CONSUMER_KEY";
	public static string secret_key = "YOUR_NOAH_SECRET_KEY";
	public static string action_id = "YOUR_NOAH_ACTION_ID";

	//ConnectAndCommit
	public static NOAH_REQUEST_STEP s_eConnectStep;
	/// <summary>
	/// Shared by Corutine_Connect, Corutine_ConnectAndCommit, OnConnect and OnCommit. A coroutine
	/// sets eREQUEST when it sends, the callback stores the flag and sets eRECIEVE, and the
	/// coroutine then ends or resets the step to eNONE to resend.
	/// </summary>
	public static NOAH_REQUEST_STEP s_eCommitStep;
	public static bool s_bConnect;
	public static bool s_bCommit;
	/// <summary>
	/// Filled by OnCommit from the reply's action_id field.
	/// </summary>
	public static string s_strResultActionID = string.Empty;

	//SetGUID
	public static NOAH_REQUEST_STEP s_eSetGUIDStep;
	/// <summary>
	/// Set by OnGUID. EasyGetBannerEnable requires it, so the ObtavexShowBanner path shows a banner
	/// only after a GUID has been accepted.
	/// </summary>
	public static bool s_bSetGUID;

	//Display
	public static NOAH_REQUEST_STEP s_eBannerViewStep;
	public static bool s_bBannerView;
	/// <summary>
	/// Set true by OnBannerView only when the key is reported expired.
	/// </summary>
	public static bool s_bBannerViewRetry;

	/// <summary>
	/// Set to eREQUEST by CloseBanner. Corutine_ShowBannerView resets it at its start and checks it
	/// after its loop, so a close asked for while the banner request was pending is sent again.
	/// </summary>
	public static NOAH_REQUEST_STEP s_eBannerCloseStep;

	//Review
	public static NOAH_REQUEST_STEP s_eReviewStep;
	public static bool s_bReview = false;
	/// <summary>
	/// s_bReviewExec is true from the start of ObtavexReview until a failure or a forced end, and
	/// stays true on success. s_bReview becomes true only on a successful OnReview.
	/// </summary>
	public static bool s_bReviewExec = false;
	/// <summary>
	/// Handle of the running review coroutine. ObtavexReview stops it before starting another, and
	/// ObtavexReviewForceEnd stops and clears it.
	/// </summary>
	static Coroutine s_cReviewCoroutine = null;

	//RewardView
	public static NOAH_REQUEST_STEP s_eOfferStep;
	public static bool s_bOffer;

	/// <summary>
	/// Banner width and height from the SDK, refreshed in Start and on every banner request.
	/// </summary>
	public static float s_fBannerSizeX;
	public static float s_fBannerSizeY;

	//---------------------

	public enum NOAH_REQUEST_STEP
	{
		/// <summary>
		/// eNONE means not sent yet or to be resent, eREQUEST means waiting for the callback, and
		/// eRECIEVE means the callback has stored its result.
		/// </summary>
		eNONE = 0,
		eREQUEST = 1,
		eRECIEVE = 2,
	}

	public static bool NoahDebug
	{
		get { return noahDebug; }
		set
		{
			noahDebug = value;
			// The setter also pushes the value to the SDK, which an assignment to noahDebug
			// doesn't.
			Noah.Instance.SetDebugMode( noahDebug );
		}
	}

	//--------------
	
	public void Awake()
	{			
		// If another object named Noah exists, this copy destroys itself and returns before
		// claiming s_Instance. This keeps one persistent handler across scene loads.
		GameObject obj = GameObject.Find( "Noah" );
		if( obj != null && obj != this.gameObject )
		{
			GameObject.Destroy( this.gameObject );
			return;
		}

		DontDestroyOnLoad( this.gameObject );

		s_Instance = this;

		string str = string.Empty;
		str += "NoahHandler.Awake() : \n";
		str += "[PLATFORM] " + Application.platform.ToString() + "\n";
		str += "[consumer_key] " + consumer_key + "\n";
		str += "[secret_key]   " + "********" + "\n";
		str += "[action_id]    " + action_id + "\n";
		DebugDraw( str );
	}

	// Use this for initialization
	public void Start () 
	{
		// Keeps the device screen from sleeping while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Noah.Instance.SetDebugMode( noahDebug );

		// Caches the size for the current device type; Corutine_ShowBannerView recomputes it on
		// every request.
		Noah.BannerSize eBannerSize = CalcBannerSize();
		Vector2 vBannerSize = Noah.Instance.GetBannerSize(eBannerSize);
		s_fBannerSizeX = vBannerSize.x;
		s_fBannerSizeY = vBannerSize.y;

		DebugDraw( "NoahHandler.Start : " + s_fBannerSizeX + ", " + s_fBannerSizeY );
	}

	public static bool EasyGetConnect()
	{
		return s_bConnect;
	}

	public static bool EasyGetBannerWallEnable()
	{
		// Noah.Instance is tested first because the flag call after it dereferences it. Each of
		// these checks also needs s_bConnect as left by the last OnConnect.
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetBannerWallFlag() )			return false;
		if( ! s_bConnect )									return false;
		return true;
	}

	public static bool EasyGetOfferEnable()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetOfferFlag() )			return false;
		if( ! s_bConnect )									return false;
		return true;
	}

	public static bool EasyGetBannerEnable()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetBannerFlag() )			return false;
		if( ! s_bConnect )									return false;
		if( ! s_bSetGUID )									return false;
		return true;
	}

	public bool EasyGetRewardViewEnable()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetRewardFlag() )			return false;
		if( ! s_bConnect )									return false;
		return true;
	}

	public static bool EasyReviewEnable()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetReviewFlag() )			return false;
		if( ! s_bConnect )									return false;
		return true;
	}

	public static bool EasyObtavexSetGUID()
	{
		return s_Instance.ObtavexSetGUID();
	}
	
	public bool ObtavexSetGUID()
	{
		StartCoroutine(Coroutine_ObtavexSetGUID());
		
		return true;
	}
	public IEnumerator Coroutine_ObtavexSetGUID()
	{
		// Each yield on a nested coroutine waits for it to finish. The GUID is therefore sent only
		// after the connect loop ends, whether it succeeded or timed out, and the commit follows
		// last.
		yield return StartCoroutine(Corutine_Connect());

		yield return StartCoroutine(Corutine_SetGUID( GameParam.GetKiiUserID() ) );
		yield return StartCoroutine(Corutine_ConnectAndCommit());
	}



	public static bool EasyObtavexShowBanner()
	{
		return s_Instance.ObtavexShowBanner();
	}

	public bool ObtavexShowBanner()
	{
		StartCoroutine(Coroutine_ObtavexShowBanner());
		
		return true;
	}
	private IEnumerator Coroutine_ObtavexShowBanner()
	{
		// Connect-and-commit runs here before SetGUID, the reverse of the order in
		// Coroutine_ObtavexSetGUID.
		if( ! EasyGetConnect() )
		{
			yield return StartCoroutine(Corutine_ConnectAndCommit());
			yield return StartCoroutine(Corutine_SetGUID( GameParam.GetKiiUserID() ) );
		}

		// Checked after any reconnect, so a failed connect or a rejected GUID skips the banner.
		if( EasyGetBannerEnable() )
		{
			yield return StartCoroutine(Corutine_ShowBannerView());
		}
	}

	public static bool EasyObtavexCloseBanner()
	{
		// False when Noah.Instance is missing or banners are disabled; otherwise a close has been
		// requested.
		bool bReturn = false;
		bReturn = EasyCloseBanner();
		if( ! bReturn )			return false;

		return true;
	}



	public static bool EasyObtavexBannerWall()
	{
		return s_Instance.ObtavexBannerWall();
	}

	public bool ObtavexBannerWall()
	{
		// The coroutine starts only when the banner wall is enabled, but true is returned either
		// way, so the result doesn't show whether anything opened.
		if( EasyGetBannerWallEnable() )
		{
			StartCoroutine(Coroutine_ObtavexBannerWall());
		}

		return true;
	}
	
	public IEnumerator Coroutine_ObtavexBannerWall()
	{
		BannerWall();
		
		yield return null;
	}



	public static bool EasyObtavexOffer()
	{
		return s_Instance.ObtavexOffer();
	}



	public bool ObtavexOffer()
	{
		// Only the connection is checked here. Offer itself then requires a user ID and the offer
		// flag, and true is returned regardless.
		if( EasyGetConnect() )
		{
			StartCoroutine(Coroutine_ObtavexOffer());
		}

		return true;
	}
	
	public IEnumerator Coroutine_ObtavexOffer()
	{
		Offer();
		
		yield return null;
	}



	public static bool EasyObtavexGetRewardView()
	{
		return s_Instance.ObtavexGetRewardView();
	}

	public bool ObtavexGetRewardView()
	{
		if( EasyGetRewardViewEnable() )
		{
			StartCoroutine(Coroutine_ObtavexGetRewardView());
		}
		
		return true;
	}
	
	public IEnumerator Coroutine_ObtavexGetRewardView()
	{
		// The reward view is requested only when the SDK reports at least one pending reward.
		// GetRewardNum gives 0 when there is no SDK instance.
		int nRewardNum = GetRewardNum();
		if( nRewardNum > 0 )
		{
			GetRewardView();
		}

		yield return null;
	}


	public static bool EasyObtavexReview( string strTag )
	{
		return s_Instance.ObtavexReview( strTag );
	}

	/// <summary>
	/// The flags are always reset first. When reviews are unavailable, this returns true with
	/// s_bReviewExec false, so callers must read EasyObtavexReviewExec rather than the return value.
	/// </summary>
	public bool ObtavexReview( string strTag )
	{
		s_bReviewExec = false;
		s_bReview = false;
		if( ! EasyReviewEnable() )			return true;

		// Only one review request runs at a time; an earlier one still pending is stopped and
		// replaced.
		if( s_cReviewCoroutine != null )
		{
			DebugDraw("[ERROR] ObtavexReview() : すでにリクエスト中" );
			StopCoroutine( s_cReviewCoroutine );
		}
		s_bReviewExec = true;
		s_cReviewCoroutine = StartCoroutine(Coroutine_ObtavexReview( strTag ) );
		return true;
	}
	public IEnumerator Coroutine_ObtavexReview(string strTag)
	{
		// Uses the plain connect without commit. Review is called only if that connect succeeded;
		// otherwise s_bReviewExec is cleared so a caller polling it sees the end.
		yield return StartCoroutine(Corutine_Connect());
		yield return StartCoroutine(Corutine_SetGUID( GameParam.GetKiiUserID() ) );
		if( EasyGetConnect() )
		{
			Review(strTag);
		}
		else
		{
			s_bReviewExec = false;
		}
		// The handle is cleared so the next ObtavexReview doesn't stop a coroutine that has already
		// finished.
		s_cReviewCoroutine = null;
	}
	public static void EasyObtavexReviewForceEnd()
	{
		// The flags are cleared before the null check, so callers see the review as ended even
		// when there is no handler instance.
		s_bReviewExec = false;
		s_bReview = false;
		if( s_Instance == null )		return;
		s_Instance.ObtavexReviewForceEnd();
	}
	public bool ObtavexReviewForceEnd()
	{
		if( s_cReviewCoroutine != null )
		{
			StopCoroutine( s_cReviewCoroutine );
			s_cReviewCoroutine = null;
		}
		return true;
	}

	public static bool EasyObtavexReviewExec()
	{
		return s_bReviewExec;
	}
	public static bool EasyObtavexReview()
	{
		return s_bReview;
	}

	public static bool EasyObtavexDelete()
	{
		return s_Instance.ObtavexDelete();
	}
	
	public bool ObtavexDelete()
	{
		StartCoroutine(Coroutine_ObtavexDelete());
		
		return true;
	}
	public IEnumerator Coroutine_ObtavexDelete()
	{
		yield return StartCoroutine(Corutine_Connect());

		yield return StartCoroutine(Corutine_SetGUID( GameParam.GetKiiUserID() ) );
		// Deletion is requested only if the connect succeeded; a failed connect ends the chain
		// silently.
		if( EasyGetConnect() )
		{
			Delete();
		}
	}










	//接続のみ
	public static bool EasyConnect()
	{
		return s_Instance.Connect();
	}

	public bool	Connect()
	{
		// StartCoroutine runs the coroutine only up to its first yield, the half-second wait. This
		// therefore returns s_bConnect as left by an earlier connect, not this request's result;
		// ConnectAndCommit, SetGUID and ShowBannerView return their flags the same way.
		StartCoroutine( Corutine_Connect() );
		
		if( s_bConnect )
		{
			return true;
		}
		return false;
	}
	IEnumerator Corutine_Connect()
	{
		bool bLoop = true;
		bool bExec = false;
		float fTime = 0f;

		if( Noah.Instance != null )
		{
			bExec = true;
		}
		
		if( bExec )
		{
			// The SDK is suspended, then resumed after half a second before the request is sent.
			// This wait is not counted against the timeout.
			Noah.Instance.Suspend();
			yield return new WaitForSeconds(0.5f);
			Noah.Instance.Resume();

			s_eConnectStep = NOAH_REQUEST_STEP.eNONE;
			while( bLoop )
			{
				if( s_eConnectStep == NOAH_REQUEST_STEP.eNONE )
				{
					s_eConnectStep = NOAH_REQUEST_STEP.eREQUEST;
					Noah.Instance.Connect( consumer_key, secret_key );
				}
				else if( s_eConnectStep == NOAH_REQUEST_STEP.eREQUEST )
				{
					//何もしない
				}
				else if( s_eConnectStep == NOAH_REQUEST_STEP.eRECIEVE )
				{
					// A failed connect is resent on the next pass and keeps resending until the
					// timeout, with no retry count. The commit step is reset too, so a combined
					// connect loop running alongside would resend as well.
					if( 	s_bConnect )
					{
						bLoop = false;
					}
					else
					{
						//------------------ リトライ -------------
						s_eConnectStep = NOAH_REQUEST_STEP.eNONE;
						s_eCommitStep = NOAH_REQUEST_STEP.eNONE;
						//-----------------------------------------
					}
				}																							
				
				yield return null;
				// If each frame adds 0.5, the loop makes six passes before fTime reaches 3 and
				// stops, leaving s_bConnect as the last callback set it.
				fTime += GlobalParam.s_DeltaTime;
				if( fTime >= DEFAULT_REQUEST_TIMEOUT_TIME )
				{
					bLoop = false;
				}
			}		
		}
	}





	//-------------------------------------------------------
	//接続とコミット
	public static bool EasyConnectAndCommit()
	{
		return s_Instance.ConnectAndCommit();
	}

	public bool	ConnectAndCommit()
	{
		StartCoroutine( Corutine_ConnectAndCommit() );

		if( s_bConnect && s_bCommit )
		{
			return true;
		}
		return false;
	}
	IEnumerator Corutine_ConnectAndCommit()
	{
		bool bLoop = true;
		bool bExec = false;
		float fTime = 0f;
		int nNum = 0;

		if( Noah.Instance != null )
		{
			bExec = true;
		}
		
		if( bExec )
		{
			Noah.Instance.Suspend();
			yield return new WaitForSeconds(0.5f);
			Noah.Instance.Resume();

			s_eConnectStep = NOAH_REQUEST_STEP.eNONE;
			s_eCommitStep = NOAH_REQUEST_STEP.eNONE;
			while( bLoop )
			{
				// A new request goes out only when both steps are eNONE. One Connect call with
				// action_id covers both, and OnConnect and OnCommit answer it.
				if( s_eConnectStep == NOAH_REQUEST_STEP.eNONE )
				{
					if( s_eCommitStep == NOAH_REQUEST_STEP.eNONE )
					{
						s_eConnectStep = NOAH_REQUEST_STEP.eREQUEST;
						s_eCommitStep = NOAH_REQUEST_STEP.eREQUEST;
						Noah.Instance.Connect( consumer_key, secret_key, action_id );
					}
				}
				else if( s_eConnectStep == NOAH_REQUEST_STEP.eREQUEST )
				{
					//何もしない
				}
				else if( s_eConnectStep == NOAH_REQUEST_STEP.eRECIEVE && s_eCommitStep == NOAH_REQUEST_STEP.eRECIEVE )
				{
					// nNum counts the judged replies. For example, if connect succeeds and commit
					// fails every time, replies 0, 1 and 2 each cause a resend, and reply 3 stops
					// the loop on connect alone.
					if( nNum < DEFAULT_RETRY_NUM )
					{
						if( s_bConnect && s_bCommit )
						{
							bLoop = false;
						}
						else
						{
							//------------------ リトライ -------------
							s_eConnectStep = NOAH_REQUEST_STEP.eNONE;
							s_eCommitStep = NOAH_REQUEST_STEP.eNONE;
							//-----------------------------------------
						}
					}
					else
					{
						if( s_bConnect )
						{
							bLoop = false;
						}
						else
						{
							//------------------ リトライ -------------
							s_eConnectStep = NOAH_REQUEST_STEP.eNONE;
							s_eCommitStep = NOAH_REQUEST_STEP.eNONE;
							//-----------------------------------------
						}
					}
					
					nNum++;
				}																							
				
				yield return null;
				fTime += GlobalParam.s_DeltaTime;
				if( fTime >= DEFAULT_REQUEST_TIMEOUT_TIME )
				{
					bLoop = false;
				}
			}		
		}
	}

	public void OnConnect( string arg )
	{
		// A reply that doesn't decode to a Hashtable returns before the step changes. The waiting
		// loop then runs on until its timeout; the other callbacks behave the same way.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		// Only AUTHENTICATION_SUCCESS counts as connected; every other result clears the flag.
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			s_bConnect = false;
			break;

		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			s_bConnect = false;
			break;

		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			s_bConnect = true;
			break;

		default:
			s_bConnect = false;
			break;
		}

		string str = "OnConnect() : [RESULT] " + eResult;
		DebugDraw( str );

		// The step is set last, after the flag, so the polling coroutine reads a stored result
		// once it sees eRECIEVE.
		s_eConnectStep = NOAH_REQUEST_STEP.eRECIEVE;
	}

	public void OnCommit( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		// The action ID is stored whatever the result turns out to be.
		s_strResultActionID = json["action_id"].ToString();

		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			s_bCommit = false;
			break;

		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			s_bCommit = false;
			break;

		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			s_bCommit = true;
			break;

		// A NONE result also counts as a successful commit.
		case Noah.ResultState.NONE:
			s_bCommit = true;
			break;

		default:
			s_bCommit = false;
			break;
		}

		string str = "OnCommit() : [RESULT] " + eResult + " [ACTION_ID] " + s_strResultActionID;
		DebugDraw( str );

		s_eCommitStep = NOAH_REQUEST_STEP.eRECIEVE;
	}




	//-------------------------------------------------------
	//SetGUID
	public static bool EasySetGUID( string strGUID )
	{
		return s_Instance.SetGUID( strGUID );
	}
	public bool SetGUID( string strGUID )
	{
		// An empty GUID returns false without starting the coroutine.
		if( string.IsNullOrEmpty( strGUID ) )		return false;
		
		StartCoroutine( Corutine_SetGUID( strGUID ) );

		return s_bSetGUID;
	}
	IEnumerator Corutine_SetGUID( string strGUID )
	{
		bool bLoop = true;
		bool bExec = false;
		float fTime = 0f;

		// A missing SDK or an empty GUID ends the coroutine at once, so the Obtavex chains move
		// straight on when GameParam gives no user ID.
		if( Noah.Instance != null && !string.IsNullOrEmpty( strGUID ) )
		{
			bExec = true;
		}
		
		if( bExec )
		{
			s_eSetGUIDStep = NOAH_REQUEST_STEP.eNONE;
			while( bLoop )
			{
				if( s_eSetGUIDStep == NOAH_REQUEST_STEP.eNONE )
				{
					s_eSetGUIDStep = NOAH_REQUEST_STEP.eREQUEST;
					Noah.Instance.SetGUID( strGUID );
				}
				else if( s_eSetGUIDStep == NOAH_REQUEST_STEP.eREQUEST )
				{
					//何もしない
				}

				// A rejected GUID is sent again on the next pass after its reply, until it is
				// accepted or the time runs out.
				if( s_eSetGUIDStep == NOAH_REQUEST_STEP.eRECIEVE )
				{
					if( s_bSetGUID )
					{
						bLoop = false;
					}
					else
					{
						//------------------ リトライ -------------
						s_eSetGUIDStep = NOAH_REQUEST_STEP.eNONE;
						//-----------------------------------------
					}
				}																								

				yield return null;
				fTime += GlobalParam.s_DeltaTime;
				if( fTime >= DEFAULT_REQUEST_TIMEOUT_TIME )
				{
					bLoop = false;
				}
			}		
		}
	}

	public void OnGUID( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			s_bSetGUID = false;
			break;

		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			s_bSetGUID = false;
			break;

		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			s_bSetGUID = true;
			break;

		default:
			s_bSetGUID = false;
			break;
		}

		string str = "OnGUID() : " + eResult;
		DebugDraw( str );

		s_eSetGUIDStep = NOAH_REQUEST_STEP.eRECIEVE;
	}



	
	//-------------------------------------------------------
	public static Noah.BannerSize CalcBannerSize()
	{
		// The larger banner size is used on tablets and the smaller one on other devices.
		if( UtilityManager.GetTablet() )
		{
			return Noah.BannerSize.SIZE_728_BT;
		}
		else
		{
			return Noah.BannerSize.SIZE_320_BT;
		}
	}


	public static bool EasyShowBannerView()
	{
		return s_Instance.ShowBannerView();
	}

	public bool ShowBannerView()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetBannerFlag() )			return false;

		StartCoroutine( Corutine_ShowBannerView() );

		return s_bBannerView;
	}
	IEnumerator Corutine_ShowBannerView()
	{
		bool bLoop = true;
		bool bExec = false;
		float fTime = 0f;

		if( Noah.Instance != null )
		{
			bExec = true;
		}
		if( Noah.Instance.GetBannerFlag() )
		{
			bExec = true;
		}
		
		if( bExec )
		{
			// Both steps are reset. Otherwise a close left over from an earlier banner would close
			// this one as soon as the loop ends.
			s_eBannerViewStep = NOAH_REQUEST_STEP.eNONE;
			s_eBannerCloseStep = NOAH_REQUEST_STEP.eNONE;

			while( bLoop )
			{
				if( s_eBannerViewStep == NOAH_REQUEST_STEP.eNONE )
				{
					s_eBannerViewStep = NOAH_REQUEST_STEP.eREQUEST;

					Noah.BannerSize eBannerSize = CalcBannerSize();
					Vector2 vBannerSize = Noah.Instance.GetBannerSize(eBannerSize);
					s_fBannerSizeX = vBannerSize.x;
					s_fBannerSizeY = vBannerSize.y;

					float fPosX = 0;
					// Anchors the banner to the bottom edge. With a screen height of 1920 and a
					// banner height of 100, Y is 1820, and X is always 0.
					float fPosY = Screen.height - vBannerSize.y;
					DebugDraw( eBannerSize.ToString() );
					DebugDraw( " X: " + fPosX + " Y: " + fPosY + " W: " + vBannerSize.x +  " H: " + vBannerSize.y );

					// Banner effects are turned off before showing.
					Noah.Instance.SetBannerEffect( Noah.BannerEffect.NONE );
					Noah.Instance.ShowBannerView( eBannerSize, fPosX, fPosY );
				}
				else if( s_eBannerViewStep == NOAH_REQUEST_STEP.eREQUEST )
				{
					//何もしない
				}
				else if( s_eBannerViewStep == NOAH_REQUEST_STEP.eRECIEVE )
				{
					if( s_bBannerView )
					{
						bLoop = false;
					}
					else
					{
						//------------------ リトライ -------------
						s_eBannerViewStep = NOAH_REQUEST_STEP.eNONE;
						//-----------------------------------------
					}
				}																							
				
				yield return null;
				fTime += GlobalParam.s_DeltaTime;
				if( fTime >= DEFAULT_REQUEST_TIMEOUT_TIME )
				{
					bLoop = false;
				}
			}		

			// A close requested while the loop was running is sent again here, because the banner
			// may have appeared after the first close. The step is then marked done.
			if( s_eBannerCloseStep == NOAH_REQUEST_STEP.eREQUEST )
			{
				CloseBanner();
				s_eBannerCloseStep = NOAH_REQUEST_STEP.eRECIEVE;
			}
		}
	}

	public void OnBannerView( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			s_bBannerView = false;
			s_bBannerViewRetry = false;
			// A key mismatch also drops the connection flag, so the next ObtavexShowBanner
			// reconnects first.
			s_bConnect = false;
			break;

		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			s_bBannerView = false;
			s_bBannerViewRetry = true;
			break;

		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			s_bBannerView = true;
			s_bBannerViewRetry = false;
			break;

		// This result leaves s_bBannerView as it was, so the loop ends only if an earlier reply
		// had already set it true; otherwise the request is resent.
		case Noah.ResultState.DISPLAY_FAILURE_RETRY:
			s_bBannerViewRetry = false;
			break;

		case Noah.ResultState.CLOSE_BY_USER:
			s_bBannerView = false;
			s_bBannerViewRetry = false;
			break;

		case Noah.ResultState.DISPLAY_SUCCESS:
			s_bBannerView = true;
			s_bBannerViewRetry = false;
			break;

		default:
			s_bBannerView = false;
			s_bBannerViewRetry = false;
			break;
		}

		string str = "OnBannerView() : " + eResult;
		DebugDraw( str );

		// The step is marked received for every result, including CLOSE_BY_USER. Any result that
		// leaves s_bBannerView false makes a waiting loop resend.
		s_eBannerViewStep = NOAH_REQUEST_STEP.eRECIEVE;
	}
	
	
	
	
	
	
	
	
	
	
	public static bool EasyCloseBanner()
	{
		return s_Instance.CloseBanner();
	}

	public bool CloseBanner()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetBannerFlag() )			return false;

		// Marking the close as requested lets a banner request still pending in
		// Corutine_ShowBannerView close again after its loop ends.
		s_eBannerCloseStep = NOAH_REQUEST_STEP.eREQUEST;
		Noah.Instance.CloseBanner();

		return true;
	}




	public static bool EasyBannerWall()
	{
		return s_Instance.BannerWall();
	}

	public bool BannerWall()
	{
		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetBannerWallFlag() )			return false;

		Noah.Instance.BannerWall( Noah.Orientation.VERTICAL );

		return true;
	}
	
	
	
	
	
	
	public static bool EasyOffer()
	{
		return s_Instance.Offer();
	}

	//オファーウォール
	public bool Offer()
	{
		// Offers are tied to the user ID from GameParam; without one, nothing is opened.
		string strGUID = GameParam.GetKiiUserID();
		if( string.IsNullOrEmpty(strGUID) )			return false;


		if( Noah.Instance == null )			return false;
		if( ! Noah.Instance.GetOfferFlag() )			return false;

		Noah.Instance.Offer( strGUID , Noah.Orientation.VERTICAL );

		return true;
	}
	
	public void OnOffer( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		// The result is only logged. No flag or step changes, and no coroutine waits on offers.
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;

		case Noah.ResultState.CLOSE_BY_USER:
			break;
		}

		string str = "OnOffer() : " + eResult;
		DebugDraw( str );
	}

	public int GetRewardNum()
	{
		if( Noah.Instance == null )			return 0;
		
		return Noah.Instance.GetRewardNum();
	}

	//リワードビュー呼び出し
	public bool GetRewardView()
	{
		Vector2 vRewardSize = Noah.Instance.GetRewardSize();
		int nPosX = 0;
		// Places the view above the bottom by its own height plus a fifth of the screen. With a
		// screen height of 1000 and a view height of 100, Y is 1000 − 100 − 200 = 700, truncated
		// to int.
		int nPosY = (int)( Screen.height - vRewardSize.y - (Screen.height*0.2f) );

		if( Noah.Instance.GetRewardFlag() )
		{
			Noah.Instance.SetRewardEffect( Noah.RewardEffect.NONE );
			Noah.Instance.GetRewardView( nPosX, nPosY );
		}

		return true;
	}
	
	public void OnRewardView( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;
		
		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			break;
			
		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED :
			break;
			
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;
		}
		
		string str = "OnRewardView() : " + eResult;
		DebugDraw( str );
	}


	//---------------------------
	//　　　レビュー機能
	//---------------------------
	public bool Review( string strTag )
	{
		if( Noah.Instance == null )			return false;

		s_bReview = false;
		// The review request is sent only if the SDK allows reviews. Otherwise s_bReviewExec is
		// cleared so a polling caller sees the request end.
		if( Noah.Instance.GetReviewFlag() )
		{
			s_eReviewStep = NOAH_REQUEST_STEP.eREQUEST;
			Noah.Instance.Review( strTag );
			return true;
		}
		s_bReviewExec = false;
		return false;
	}

	public void OnReview( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;
		
		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			s_bReviewExec = false;
			s_bReview = false;
			break;
			
		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			s_bReviewExec = false;
			s_bReview = false;
			break;
			
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			// A successful review keeps s_bReviewExec true alongside s_bReview; every other result
			// clears both.
			s_bReviewExec = true;
			s_bReview = true;
			break;

		case Noah.ResultState.DISPLAY_FAILURE_RETRY:
			s_bReviewExec = false;
			s_bReview = false;
			break;
			
		case Noah.ResultState.CLOSE_BY_USER:
			s_bReviewExec = false;
			s_bReview = false;
			break;

		default:
			s_bReviewExec = false;
			s_bReview = false;
			break;
		}
		
		string str = "OnReview() : " + eResult;
		DebugDraw( str );

		// Callers follow the review through s_bReviewExec and s_bReview, which are set above.
		s_eReviewStep = NOAH_REQUEST_STEP.eRECIEVE;
	}




	//---------------------------
	//　　　　セーブデータ削除
	//---------------------------
	public void Delete()
	{
		if( Noah.Instance != null )
		{
			Noah.Instance.Delete();
		}
	}

	public void OnDelete( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;
		
		string strResult = json["result"].ToString();
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			break;
			
		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED :
			break;
			
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;
		}
		
		string str = "OnDelete() : " + eResult;
		DebugDraw( str );
	}



	//-----
	public void OnApplicationPause( bool flag )
	{
		if( Noah.Instance == null )				return;

		// On pause the banner is closed and the SDK suspended. On resume the SDK is resumed first.
		if( flag )
		{
			//一時停止している間出て欲しくないもの
			Noah.Instance.CloseBanner();
			Noah.Instance.Suspend();
		}
		else
		{
			// Resuming with a connection starts the full GUID chain, which reconnects, resends the
			// GUID and commits again.
			Noah.Instance.Resume();
			//SetGUIDを送られていないときも 送る s_bConnectがFALSEなら送らない
			if( s_bConnect )
			{
				EasyObtavexSetGUID();
			}
		}
	}

	public void OnDestroy()
	{
		if( Noah.Instance == null )				return;
		// Only the instance held in s_Instance closes the SDK, so a duplicate destroyed in Awake
		// leaves the shared SDK open.
		if( s_Instance != this )				return;

		Noah.Instance.Suspend();
		Noah.Instance.Close();
	}




	
	public void On15minutes()
	{
	}

	public void OnGetPoint( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		// The point value is read as text and only logged with the result.
		string strGetPoint = json["point"].ToString();

		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );

		switch( eResult )
		{

		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			break;
			
		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			break;
			
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;
		}	
		string str = "OnGetPoint\n" + Noah.ConvertResultState( int.Parse(strResult) );
		str += "\n" + strGetPoint;
		SampleGUI.AddLogText( str );
	}
	
	public void OnPurchased( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		string strGoodsCount = json["goods_count"].ToString();

		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			break;
			
		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			break;
			
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;
		}

		string str = "OnPurchased\n" + Noah.ConvertResultState( int.Parse(strResult) );

		// The goods are read from numbered keys. A goods_count of 2 logs goods_id0 and goods_id1.
		if( int.Parse( strGoodsCount ) > 0 )
		{
			for( int i=0; i<int.Parse( strGoodsCount ); ++i )
			{
				str += "\n" + json[ "goods_id" + i ].ToString();
			}
		}
		SampleGUI.AddLogText( str );
	}
	
	
	
	
	
	public void OnUsedPoint( string arg )
	{
		//usePoint時に呼ばれる

		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		// Like OnGetPoint, the result and points are only logged; the named result cases change
		// nothing.
		string strGetPoint = json["point"].ToString();

		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );

		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_API_KEY_NOTMATCH:
			break;
			
		case Noah.ResultState.AUTHENTICATION_API_KEY_EXPIRED:
			break;

		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;

		case Noah.ResultState.MORE_POINT_IS_REQUIRED:
			break;

		case Noah.ResultState.NOT_EXIST_GUID:
			break;
		}	
		string str = "OnUsedPoint\n" + Noah.ConvertResultState( int.Parse(strResult) );
		str += "\n" + strGetPoint;
		SampleGUI.AddLogText( str );
	}
	
	public void OnShop( string arg )
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		if( json == null ) 		return;

		string strResult = json["result"].ToString();
		
		Noah.ResultState eResult = Noah.ConvertResultState( int.Parse(strResult) );
		
		switch( eResult )
		{
		case Noah.ResultState.AUTHENTICATION_SUCCESS:
			break;

		case Noah.ResultState.CLOSE_BY_USER:
			break;
		}

		// The result is logged to SampleGUI; no state changes.
		string str = "OnShop\n" + Noah.ConvertResultState( int.Parse(strResult) );
		SampleGUI.AddLogText( str );
	}
	
	
	public void NoahBannerWallViewControllerDidFnish(string arg)
	{
	
	}
	
	public void NoahOfferViewControllerDidDisappear(string arg)
	{
	
	}

	/// <summary>
	/// The body is empty, so every debug message built in this class is discarded.
	/// </summary>
	void DebugDraw( string strText )
	{
	}
}
