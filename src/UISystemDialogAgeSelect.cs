/*
 * Age-selection dialog: Show stores a callback and opens it, picking a button records the chosen
 * age type and starts closing, and Update waits for the closing animation to end before passing
 * that type to the callback.
 */
using UnityEngine;

/// <summary>
/// Ui_System_Dialog_Age_Select.
/// </summary>
public class UISystemDialogAgeSelect : UIPartsBase {

    /// <summary>
    /// 選択後のコールバック関数
    /// </summary>
    private System.Action<EBOTTON_AGETYPE> m_Callback;

    /// <summary>
    /// 選択されたボタンのタイプ
    /// </summary>
    private EBOTTON_AGETYPE m_eType;

    /// <summary>
    /// Unityからの初期化
    /// </summary>
    private void Start()
    {
        UISceneManager.AddUI( this, EUI_TYPE.eUISHOP_CHECKAGE );
    }

	
    /// <summary>
    /// 呼び出し
    /// </summary>
    /// <param name="cCallback">選択後のコールバック関数</param>
	public void	Show( System.Action<EBOTTON_AGETYPE> cCallback )
    {
        m_Callback = cCallback;
        ChangeState(STATE.Open);
		SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01,null,false,0);
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        switch (m_eState)
        {
            case STATE.Close:

                // Setting the state to NON right after the call keeps the callback from firing
                // again on later frames.
                if (!animation.isPlaying)
                {
                    if (m_Callback != null)
                    {
                        m_Callback(m_eType);

                    }
                    m_eState = STATE.NON;
                }
                break;
        }
    }

    //スクリプトで開いているときのコールバック
    public override void OnClick_Select(GameObject obj, int nNum)
    {
        // The button number is cast straight to EBOTTON_AGETYPE, so button numbers must match the
        // enum values; eCLOSE gets the cancel sound and any other value the select sound.
        m_eType = (EBOTTON_AGETYPE)nNum;

		if( m_eType == EBOTTON_AGETYPE.eCLOSE ) {
			SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01,null,false,0);
		} else {
			SoundManager.EasyPlaySE(SoundLabel.SE.SELECT02,null,false,0);
		}

		ChangeState(STATE.Close);
    }
}
