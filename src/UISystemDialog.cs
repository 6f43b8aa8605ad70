/*
 * Shows modal message boxes with one or two buttons, one at a time, from a queue of requests.
 * ShowButton1 and ShowButton2 build a Request and enqueue it; NextOrder takes the head only while
 * the dialog is idle, and CreateWindow fills the labels, buttons and sounds before Open plays the
 * opening animation. Update moves from opening to waiting once that animation stops; a button
 * click starts closing, and when the closing animation ends the stored callback receives the
 * result, Hide resets everything and NextOrder shows the next queued request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// システム系Dialog表示用クラス.
/// </summary>
public class UISystemDialog : MonoBehaviour
{
    /// <summary>
    /// ボタン押下情報.
    /// </summary>
    private class Request
    {

        /// <summary>
        /// タイトル.
        /// </summary>
        public string m_Title;

        /// <summary>
        /// メッセージ.
        /// </summary>
        public string m_Message;

        /// <summary>
        /// OKボタン名.
        /// </summary>
        public string m_ButtonOK;
        /// <summary>
        /// キャンセルボタン名.
        /// </summary>
        public string m_ButtonCancel;

        /// <summary>
		/// OKボタンのサウンド
		/// </summary>
		public SoundLabel.SE m_ButtonSoundOK;

		/// <summary>
		/// メニュー消すボタンのサウンド
		/// </summary>
		public SoundLabel.SE m_ButtonSoundCancel;

        /// <summary>
        /// ボタン押下後のコールバック.
        /// </summary>
        public Action<bool> m_OnComplete;
    }

    /// <summary>
    /// 状態.
    /// </summary>
    private enum ESTATE
    {
        /// <summary>
        /// Idle and hidden; the only state in which NextOrder takes a new request.
        /// </summary>
        eNONE,      // 表示していない.
        eOPEN,      // 表示.
        /// <summary>
        /// Button clicks are accepted only in this state.
        /// </summary>
        eWAIT,      // クリック待ち.
        eCLOSE,     // 非表示.
    };
    /// <summary>
    /// アニメーション名.
    /// </summary>
    private const string ANIM_NAME_OPEN = "UISystemDialog_Open";
    /// <summary>
    /// Both animations play on this object's Animation component, and Update polls isPlaying to
    /// notice when each one ends.
    /// </summary>
    private const string ANIM_NAME_CLOSE = "UISystemDialog_Close";

    /// <summary>
    /// メッセージ、タイトル表示用.
    /// </summary>
    [SerializeField]
    private UILabel m_lbTitle;
    [SerializeField]
    private UILabel m_lbMessage;

    /// <summary>
    /// ボタン表示用.
    /// </summary>
    [SerializeField]
    private UILabel m_lbButton00;
    [SerializeField]
    private UILabel m_lbButton01;
    [SerializeField]
    private UILabel m_lbButton02;

    /// <summary>
    /// ボタン.
    /// </summary>
    [SerializeField]
    private UIButton m_btButton00;
    [SerializeField]
    private UIButton m_btButton01;
    [SerializeField]
    private UIButton m_btButton02;

    /// <summary>
    /// ウインドウ枠.
    /// </summary>
    [SerializeField]
    private UISprite m_spWindow;

    /// <summary>
	/// OKボタンのサウンド
	/// </summary>
	[SerializeField]
	private SoundLabel.SE m_eButtonSE00;
	// メニュー消すボタンのサウンド
	[SerializeField]
	private SoundLabel.SE m_eButtonSE01;
    // OKボタンのサウンド
	[SerializeField]
	private SoundLabel.SE m_eButtonSE02;
	/// <summary>
	/// Ignores clicks while opening, closing or idle, so a double click or a click during an
	/// animation cannot close twice; the pressed button stays disabled until ButtonEnable turns it
	/// back on for a later request.
	/// </summary>
	private void ButtonInput( UIButton uiButton, bool isOk )
	{
		if (ESTATE.eWAIT != m_eState) {
			return;
		}
		uiButton.isEnabled = false;

		Close(isOk);
	}
    /// <summary>
    /// 状態.
    /// </summary>
    private ESTATE m_eState;

    /// <summary>
    /// 最初のウインドウ高さ.
    /// </summary>
    private Int32 m_nBaseHeight;

    /// <summary>
    /// ラムダ式戻値情報.
    /// </summary>
    private bool m_Result;

    /// <summary>
    /// ボタン押下後のラムダ式設定.
    /// </summary>
    private Action<bool> m_OnComplete;

    /// <summary>
    /// 表示待ちリクエスト.
    /// </summary>
    private Queue<Request> m_Request = new Queue<Request>(5);

    #region Public Functions

	/// <summary>
	/// Show button 1.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="msg">Message.</param>
	/// <param name="btnOK">Button ok.</param>
	/// <param name="onComplete">On complete.</param>
	public void ShowButton1(string title, string msg, string btnOK, Action<bool> onComplete)
	{
		// ENTER01 is the default OK sound.
		ShowButton1 (title, msg, btnOK, SoundLabel.SE.ENTER01, onComplete);
	}
	public void ShowButton1(string title, string msg, string btnOK, SoundLabel.SE seOK, Action<bool> onComplete)
	{
		// A null cancel label makes CreateWindow choose the single-button layout on button 00.
		ShowButton2 (title, msg, btnOK, seOK, null, SoundLabel.SE.CANCEL01, onComplete);
	}

    /// <summary>
    /// タイトル、メッセージ、ボタン設定.
    /// </summary>
    /// <param name="title">タイトル.</param>
    /// <param name="msg">メッセージ.</param>
    /// <param name="btnOK">ボタン.</param>
    public void ShowButton2(string title, string msg, string btnOK, string btnCancel, Action<bool> onComplete)
	{
		ShowButton2 (title,msg,btnOK,SoundLabel.SE.ENTER01,btnCancel,SoundLabel.SE.CANCEL01,onComplete);
    }
    /// <summary>
    /// Every show call ends here. The request is queued even while a dialog is visible; NextOrder
    /// then returns at once and the request waits until the current one has closed.
    /// </summary>
    public void ShowButton2(string title, string msg, string btnOK, SoundLabel.SE seOK, string btnCancel, SoundLabel.SE seCancel, Action<bool> onComplete)
    {
        var request = new Request();
        request.m_Title = title;
        request.m_Message = msg;
        request.m_ButtonOK = btnOK;
        request.m_ButtonCancel = btnCancel;
        request.m_OnComplete = onComplete;
        request.m_ButtonSoundOK = seOK;
        request.m_ButtonSoundCancel = seCancel;
        m_Request.Enqueue(request);
        NextOrder();
    }
	#endregion Public Functions

	#region Private Functions

	/// <summary>
	/// Awake.
	/// </summary>
	void Awake()
	{
		// 初期値設定.
		m_eState = ESTATE.eNONE;
		// Captured once, before any message is set, so Open can add the current message height to
		// this fixed base each time.
		m_nBaseHeight = m_spWindow.height;
		m_Result = false;
		m_OnComplete = null;
		// Hide deactivates the object, so Update does not run until Open reactivates it.
		Hide();
	}

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {
        switch (m_eState)
        {
            // 何もしていない.
            case ESTATE.eNONE:
                break;

            // 表示中.
            case ESTATE.eOPEN:
                {
                    // 表示中アニメーション終了.
                    if (
                        (false == animation.isPlaying)
                    )
                    {
                        m_eState = ESTATE.eWAIT;
                    }
                }
                break;

            // ボタン押下待ち.
            case ESTATE.eWAIT:
                {
                }
                break;

            // 閉じる.
            case ESTATE.eCLOSE:
                {
                    // 閉じるアニメーション終了.
                    if (
                        (false == animation.isPlaying)
                    )
                    {
                        // Runs before Hide, because Hide clears both m_OnComplete and m_Result.
                        if (m_OnComplete != null)
                        {
                            m_OnComplete(m_Result);
                        }
                        Hide();
                        // Needs the eNONE state Hide just set; a request queued from inside the
                        // callback was held back because the state was still eCLOSE, and is shown
                        // here.
                        NextOrder();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// ウインドウ作成.
    /// </summary>
    /// <param name="cReq">表示リクエスト.</param>
    void CreateWindow(Request cReq)
    {
        // ラベル設定.
        m_lbTitle.text = cReq.m_Title;
        m_lbMessage.text = cReq.m_Message;
        m_OnComplete = cReq.m_OnComplete;

		// Null or empty cancel text chooses the layout: button 00 alone for OK, otherwise cancel
		// on 01 and OK on 02. The serialized sound fields are overwritten with the request's
		// sounds, so the click handlers play what the request asked for.
		if (String.IsNullOrEmpty (cReq.m_ButtonCancel)) {
			// OKボタンのみ
			m_lbButton00.text = cReq.m_ButtonOK;
			m_eButtonSE00 = cReq.m_ButtonSoundOK;
			ButtonEnable(m_btButton00, true);
		} else {
			// キャンセルボタンがあるので2個表示する
			m_lbButton01.text = cReq.m_ButtonCancel;
			m_eButtonSE01 = cReq.m_ButtonSoundCancel;
			
			m_lbButton02.text = cReq.m_ButtonOK;
			m_eButtonSE02 = cReq.m_ButtonSoundOK;

			// ボタン有効化.
			ButtonEnable(m_btButton01, true);
			ButtonEnable(m_btButton02, true);

		}

        // 開く.
        Open();
    }

    /// <summary>
    /// 次の表示信号が実行できるか.
    /// </summary>
    void NextOrder()
    {
        // 状態当初以外の時は実行しない.
        if (m_eState != ESTATE.eNONE)
        {
            // While a dialog is showing, further requests wait in the queue.
            return;
        }

        // 表示するリクエストがない.
        if (m_Request.Count <= 0)
        {
            return;
        }

        // リクエストを取り出して作成.
        var request = m_Request.Dequeue();
        CreateWindow(request);
    }

    /// <summary>
    /// 開く.
    /// </summary>
    void Open()
    {
        gameObject.SetActive(true);
        // 表示制御：ダイアログ幅.
        m_spWindow.height = m_nBaseHeight + m_lbMessage.height;

        // 開くアニメーション発動.
        animation.Play(ANIM_NAME_OPEN);
        SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01,null,false,0);

        // Update now waits for the opening animation to stop before clicks are accepted.
        m_eState = ESTATE.eOPEN;
    }

    /// <summary>
    /// 閉じる.
    /// </summary>
    void Close(bool ret)
    {
        // Kept until the closing animation ends, when Update passes it to the callback.
        m_Result = ret;

        // 閉じるアニメーション発動.
        animation.Play(ANIM_NAME_CLOSE);

        m_eState = ESTATE.eCLOSE;
    }

    /// <summary>
    /// 隠す.
    /// </summary>
    void Hide()
    {
		// ボタン用GOを使用しない状態にする.
		m_btButton00.gameObject.SetActive(false);
		// All three buttons are hidden so one left from a two-button dialog does not show in a
		// later one-button dialog; CreateWindow re-activates only those it needs.
		m_btButton01.gameObject.SetActive(false);
		m_btButton02.gameObject.SetActive(false);

        // 表示オフ.
        gameObject.SetActive(false);

        // 値初期化.
        m_Result = false;
        m_OnComplete = null;

        // 状態初期化.
        m_eState = ESTATE.eNONE;
    }

    /// <summary>
    /// ボタン有効化.
    /// </summary>
    /// <param name="uiButton">ボタン管理.</param>
    /// <param name="enable">有効/無効.</param>
    private void ButtonEnable(UIButton uiButton, bool enable)
    {
        // 使用する状態にする.
        uiButton.gameObject.SetActive(true);
        // Re-enables a button that ButtonInput disabled on an earlier click.
        uiButton.isEnabled = true;
    }

    #endregion Private Functions


    /// <summary>
    /// 決定ボタン.
    /// </summary>
    /// <param name="go">ボタンゲームオブジェクト情報.</param>
    private void OnClickButton_00(GameObject go)
    {
		// The sound plays on every click, including one that ButtonInput then ignores.
		SoundManager.EasyPlaySE(m_eButtonSE00,null,false,0);

        // ボタン入力.
        ButtonInput(m_btButton00, true);
    }

    /// <summary>
    /// キャンセルボタン.
    /// </summary>
    /// <param name="go">ボタンゲームオブジェクト情報.</param>
    private void OnClickButton_01(GameObject go)
    {
		// Cancel reports false to the callback.
		SoundManager.EasyPlaySE(m_eButtonSE01,null,false,0);

        // ボタン入力.
        ButtonInput(m_btButton01, false);
    }
	/// <summary>
	/// Button 02 is the OK button of the two-button layout and reports true.
	/// </summary>
	private void OnClickButton_02(GameObject go)
	{
		SoundManager.EasyPlaySE(m_eButtonSE02,null,false,0);
		
		// ボタン入力.
		ButtonInput(m_btButton02, true);
	}

}
