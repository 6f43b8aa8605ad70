using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// システム系Dialog表示用クラス.
/// </summary>
public class UISystemDialogItemInfo : MonoBehaviour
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
        /// ボタン押下後のコールバック.
        /// </summary>
        public Action<bool> m_OnComplete;
    }

    /// <summary>
    /// 状態.
    /// </summary>
    private enum ESTATE
    {
        eNONE,      // 表示していない.
        eOPEN,      // 表示.
        eWAIT,      // クリック待ち.
        eCLOSE,     // 非表示.
    };
    /// <summary>
    /// アニメーション名.
    /// </summary>
    private const string ANIM_NAME_OPEN = "UISystemDialog_Open";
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

    /// <summary>
    /// ボタン.
    /// </summary>
    [SerializeField]
    private UIButton m_btButton00;

    /// <summary>
    /// ウインドウ枠.
    /// </summary>
    [SerializeField]
    private UISprite m_spWindow;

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
    /// タイトル、メッセージ、ボタン設定.
    /// </summary>
    /// <param name="title">タイトル.</param>
    /// <param name="msg">メッセージ.</param>
    /// <param name="btnOK">ボタン.</param>
    public void Show(string title, string msg, string btnOK, Action<bool> onComplete)
    {
        var request = new Request();
        request.m_Title = title;
        request.m_Message = msg;
        request.m_ButtonOK = btnOK;
        request.m_OnComplete = onComplete;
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
        // Captured once before any resize, so each Open adds the message height to this base
        // instead of to the last dialog's enlarged height.
        m_nBaseHeight = m_spWindow.height;
        m_Result = false;
        m_OnComplete = null;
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
                        // The callback runs before Hide, so a Show made from it waits as queued
                        // and is then opened by NextOrder below.
                        if (m_OnComplete != null)
                        {
                            m_OnComplete(m_Result);
                        }
                        Hide();
                        NextOrder();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// ウインドウ作成.
    /// </summary>
    /// <param name="title">タイトル.</param>
    /// <param name="msg">メッセージ.</param>
    /// <param name="btnOK">ボタン.</param>
    void CreateWindow(string title, string msg, string btnOK, Action<bool> onComplete)
    {
        // ラベル設定.
        m_lbTitle.text = title;
        m_lbMessage.text = msg;
        m_OnComplete = onComplete;

        // OKボタンのみ
        m_lbButton00.text = btnOK;
        ButtonEnable(m_btButton00, true);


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
            // A request made while a dialog is open stays queued until the close animation ends.
            return;
        }

        // 表示するリクエストがない.
        if (m_Request.Count <= 0)
        {
            return;
        }

        // リクエストを取り出して作成.
        var request = m_Request.Dequeue();
        CreateWindow(request.m_Title, request.m_Message, request.m_ButtonOK, request.m_OnComplete);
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
        SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01, null, false, 0);

        m_eState = ESTATE.eOPEN;
    }

    /// <summary>
    /// 閉じる.
    /// </summary>
    void Close(bool ret)
    {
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
        uiButton.isEnabled = true;
    }

    /// <summary>
    /// ボタン入力.
    /// </summary>
    /// <param name="uiButton">ボタン管理.</param>
    /// <param name="isOk">OKかキャンセルか.</param>
    private void ButtonInput(UIButton uiButton, bool isOk)
    {
        // Clicks during the open or close animation are ignored, so a double tap cannot close
        // twice or fire the callback twice.
        if (ESTATE.eWAIT != m_eState)
        {
            return;
        }
        // Disables the button so it cannot be hit again while the close animation plays.
        uiButton.isEnabled = false;

        Close(isOk);
    }

    #endregion Private Functions


    /// <summary>
    /// 決定ボタン.
    /// </summary>
    /// <param name="go">ボタンゲームオブジェクト情報.</param>
    private void OnClickButton_00(GameObject go)
    {
        // This dialog always plays the same sound, whatever the request.
        SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0);

        // ボタン入力.
        ButtonInput(m_btButton00, true);
    }
}
