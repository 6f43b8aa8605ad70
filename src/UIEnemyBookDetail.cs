/*
 * Shows one enemy's details in the book: ID, name and text labels plus a 3D model placed under
 * m_CharaModelPoint. The book calls SetEnemyChara and the label setters, then Anime_Open; the
 * close button or Anime_Close moves to an end-wait state, and once the close animation ends Update
 * destroys the model and deactivates the object. GetExec turns false only then, which the book
 * polls to take back input.
 */
using UnityEngine;

public class UIEnemyBookDetail : UIPartsBase
{
	//-----------------------
	// このシーンの定義
	//-----------------------
	// STEP
	public enum EOTHERS_STATE
	{
		eMIN = 0,

		//-------------------
		eSLEEP = eMIN,
		eEXEC,
		eEXEC_END,
		eEXEC_END_WAIT,

		//-------------------
		eMAX,
	}
	//-----------------------
	// このシーンの定義
	//-----------------------
	// STEP
	private EOTHERS_STATE m_eThisState = EOTHERS_STATE.eMIN;
	//-----------------------
	// リソース
	//-----------------------
	[SerializeField] private UILabel m_LabelID;
	[SerializeField] private UILabel m_LabelName;
	[SerializeField] private UILabel m_LabelMessage;
	//-----------------------
	// リソース
	//-----------------------
	[SerializeField] private GameObject m_CharaModelPoint;
	[SerializeField] private GameObject m_CharaModel;
	/// <summary>
	/// The chara created by CharaManager.AddUIChara; m_CharaModel holds its GameObject.
	/// </summary>
	private CharaBase m_cChara = null;
	/// <summary>
	/// Lets the close button act only between Anime_Open and Anime_Close, so it cannot start the
	/// close twice.
	/// </summary>
	private bool m_bButtonEnableAll = false;
	//===================================================================================================
	//function
	//===================================================================================================
	//--------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		// 状態初期化
		m_eState = STATE.Close;
		m_eThisState = EOTHERS_STATE.eMIN;
		m_bButtonEnableAll = false;
	}
	//--------------------------------------------------
	private void Start()
	{
	}
	//--------------------------------------------------
	private void Update()
	{
		//---------
		if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
		{
			// 自分のシーンが終了した場合
			bool bCheck = UIUtility.EasyCheckEndAnime( animation, "UIEnemyBookDetail_Close" );
			// Once the close animation named here has ended, the state returns to eMIN so GetExec
			// reports false.
			if(bCheck == true)
			{
				// 終了した場合、オブジェクトごと表示を切るようにする
				m_eThisState = EOTHERS_STATE.eMIN;
				// 表示してるキャラは消しておく
				if(m_CharaModel != null)
				{
					m_CharaModel.SetActive(false);
					// モデルは破壊する
					Destroy(m_CharaModel.gameObject);
					m_CharaModel = null;
				}
				// 終了
				this.gameObject.SetActive(false);
			}
		}
	}

	//--------------------------------------------------
	public bool SetEnemyChara(int nCharaID, float fOffsetX, float fOffsetY, float fOffsetZ, float fRotateY, float fScale)
	{
		// Calls EasySetStallLightEnable(false) on the scene first, then needs CharaManager;
		// without it the method logs and returns false with no model change.
		SceneWorld.EasySetStallLightEnable(false);

		CharaManager cCharaManager = CharaManager.Instance;
		if(cCharaManager == null)
		{
			DBGLog.Error("[ERROR] UIEnemyBookDetail.SetEnemyChara() : CharaManager is NULL.");
			return false;
		}

		// 存在してたらまず削除する
		if(m_CharaModel != null)
		{
			// A model already shown is hidden and released through CharaManager.DeleteUIChara
			// before a new one is added.
			m_CharaModel.SetActive(false);
			m_CharaModel = null;

			//
			CharaManager.DeleteUIChara();
		}
		//--------------------------
		// なにかしらの設定
		if(m_CharaModelPoint != null)
		{
			// 新規に作成
			m_cChara = cCharaManager.AddUIChara((CharaParamID.ECHARA_PARAM_ID)nCharaID);
			//
			m_CharaModel = m_cChara.GetGameObject();
			// 親を決める
			m_CharaModel.transform.parent = m_CharaModelPoint.transform;
			// 大きさ
			m_CharaModel.transform.localScale = new Vector3(fScale, fScale, fScale);
			// 角度
			m_CharaModel.transform.localRotation = Quaternion.Euler(0.0f, fRotateY, 0.0f);
			// 場所
			m_CharaModel.transform.localPosition = new Vector3(fOffsetX, fOffsetY, fOffsetZ);
			// レイヤー
			Easy_SetupModelComponent(m_CharaModel, true, LayerMask.NameToLayer("NGUI_OVERLAY"));
		}
		// Also returns true when m_CharaModelPoint is null, in which case no model is made.
		return true;
	}
	//--------------------------------------------------
	public void SetLabelID(string strText)
	{
		if(m_LabelID != null)
		{
			m_LabelID.text = strText;
		}
	}
	//--------------------------------------------------
	public void SetLabelName(string strText)
	{
		if(m_LabelName != null)
		{
			m_LabelName.text = strText;
		}
	}
	//--------------------------------------------------
	public void SetLabelMessage(string strText)
	{
		if(m_LabelMessage != null)
		{
			m_LabelMessage.text = strText;
		}
	}
	//---------------------------------------
	// 実質終了処理
	protected void OnClickButton_00(GameObject obj)
	{
		// Ignores clicks unless Anime_Open has armed the button.
		if(m_bButtonEnableAll == false)
		{
			return;
		}
		//------
		// ＳＥ
		SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01);
		// 終了アニメ
		Anime_Close();
	}
	//--------------------------------------------------
	public void Anime_Open()
	{
		// Calls the base STATE overload, arms the close button and marks the panel as running.
		ChangeState(STATE.Open);
		// 開くのSE
		SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01);
		//---------------------
		// マスターのボタンを有効にする
		m_bButtonEnableAll = true;
		//---------------------
		// シーン処理
		m_eThisState = EOTHERS_STATE.eEXEC;
	}
	//--------------------------------------------------
	public void Anime_Close()
	{
		// Disarms the button and waits in eEXEC_END_WAIT for Update to finish the close.
		ChangeState(STATE.Close);
		//---------------------
		// マスターのボタンを無効にする
		m_bButtonEnableAll = false;
		//---------------------
		// シーン処理
		m_eThisState = EOTHERS_STATE.eEXEC_END_WAIT;
	}
	//--------------------------------------------------
	public bool GetExec()
	{
		// 処理をしないＳＴＡＴＥなら終了
		if(m_eThisState == EOTHERS_STATE.eMIN)
		{
			// Stays true through the close animation; the book waits for false.
			return false;
		}
		// 実行あり
		return true;
	}
	//--------------------------------------------------
	public bool GetSceneExec()
	{
		// 処理をしないＳＴＡＴＥなら終了
		if(m_eThisState == EOTHERS_STATE.eMIN)
		{
			return false;
		}
		// 終了待ちだけ終了したい場合
		if(m_eThisState == EOTHERS_STATE.eEXEC_END_WAIT)
		{
			// Returns false already during the close wait, unlike GetExec.
			return false;
		}
		// 実行あり
		return true;
	}
	//--------------------------------------------------
	// 本来はまとめるべきであろうもの
	// モデルのレイヤーを変更する
	public static void Easy_SetupModelComponent(GameObject cObj, bool bTrue, int nLayerID)
	{
		// Sets the layer on cObj and, through recursion, on every descendant; a
		// SkinnedMeshRenderer on each visited object is enabled or disabled by bTrue.
		if(cObj == null)
		{
			return;
		}
		// 親のレイヤーを書き換え
		cObj.layer = nLayerID;
		// スキンメッシュは直接付与
		SkinnedMeshRenderer cSkin = cObj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		if(cSkin != null)
		{
			cSkin.enabled = bTrue;
		}
		// 子はイテレイトで
		foreach(Transform child in cObj.transform)
		{
			child.gameObject.layer = nLayerID;
			Easy_SetupModelComponent(child.gameObject, bTrue, nLayerID);
		}
	}
}
