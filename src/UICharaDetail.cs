/*
 * Shows one character's name, profile text, rarity stars and a 3D model, which is drawn in front
 * of the UI with an outline material. A caller fills labels, rarity and model, then calls
 * Anime_Open. The close button calls Anime_Close. Update waits for the close animation to finish,
 * then destroys the model and returns to eMIN, the only state where GetExec is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICharaDetail : UIPartsBase
{
	public enum ECHARADETILE_STATE
	{
		/// <summary>
		/// eMIN is an alias of eSLEEP (0).
		/// </summary>
		eMIN = eSLEEP,
		eSLEEP = 0,
		eEXEC,
		eEXEC_END,
		eEXEC_END_WAIT,
		eMAX,
	}
	ECHARADETILE_STATE m_eThisState = ECHARADETILE_STATE.eMIN;

	/// <summary>
	/// Gates the close button so clicks count only between Anime_Open and Anime_Close.
	/// </summary>
	bool m_bButtonEnableAll = false;

	/// ラベルオブジェクト
	[SerializeField]
	private UILabel m_LabelName;
	[SerializeField]
	private UILabel m_LabelMessage;

	//モデルを表示するポイント用オブジェクト
	[SerializeField]
	private GameObject m_CharaModelPoint;
	[SerializeField]
	private GameObject m_CharaModel;

	//materialのスワップのための準備
	[SerializeField]
	private Material m_cCharaDetileMaterials;

	private CharaBase m_cChara = null; //キャラクター

	[SerializeField]
	private List<UISprite> m_cCharaRare = new List<UISprite>();

	/// <summary>
	/// Written to the shared material's _MaxOutlineSize each time a model is set up.
	/// </summary>
	[SerializeField]
	private float m_fOutLineSize = 0.003f; //キャラクターのアウトラインの大きさ



	// Awake
	protected override void Awake()
	{
		base.Awake();

		//最初はクローズ
		m_eState = UIPartsBase.STATE.Close;

		m_eThisState = ECHARADETILE_STATE.eMIN;

		m_bButtonEnableAll = false;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		//自分で終了させている
		if (m_eThisState == ECHARADETILE_STATE.eEXEC_END_WAIT)
		{
			// The model stays visible until the close animation ends and is destroyed only then.
			bool bFlag = UIUtility.EasyCheckEndAnime(animation, "UICharaDetail_Close");

			if (bFlag)
			{
				m_eThisState = ECHARADETILE_STATE.eMIN;

				if (m_CharaModel != null)
				{
					m_CharaModel.SetActive(false);
					Destroy(m_CharaModel.gameObject);
					m_CharaModel = null;
				}
			}
		}
	}

	/// <summary>
	/// キャラクター作成
	/// </summary>
	/// <param name="nCharaID"> システム用 キャラクターのID</param>
	public bool SetPlayerChara(int nCharaID)
	{
		//最前面アウトラインに更新するときに球は非表示にする
		SceneWorld.EasySetStallLightEnable(false);

		//キャラクターを取得
		CharaManager manager = MonoBehaviourSingleton<CharaManager>.Instance;
		if (manager == null)
		{
			DBGLog.Error("[ERROR] UICharaDetail.SetPlayerChara() : CharaManager is NULL.");
			return false;
		}

		//容器内に残っているキャラクターを削除
		if (m_CharaModel != null)
		{
			//表示をOFF
			m_CharaModel.SetActive(false); 
			//削除
			m_CharaModel = null;

			//UIキャラリストから削除
			CharaManager.DeleteUIChara();
		}

		if (m_CharaModelPoint != null)
		{
			m_cChara = manager.AddUIChara((CharaParamID.ECHARA_PARAM_ID)nCharaID);

			m_CharaModel = m_cChara.GetGameObject();

			m_CharaModel.transform.parent = m_CharaModelPoint.transform;
			m_CharaModel.transform.localPosition = GlobalParam.vZero;
			m_CharaModel.transform.localRotation = new Quaternion();
			m_CharaModel.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

			// Puts the whole model hierarchy on the NGUI_OVERLAY layer with the outline material.
			Easy_SetupModelComponent(m_CharaModel, true, LayerMask.NameToLayer("NGUI_OVERLAY"));
		}

		return true;
	}

	/// <summary>
	/// 表示する名前を設定する
	/// </summary>
	/// <param name="strText">表記するテキスト</param>
	public void SetLabelName(string strText)
	{
		if (m_LabelName != null)
		{
			m_LabelName.text = strText;
		}
	}
	
	/// <summary>
	/// 表示するメッセージを設定する
	/// </summary>
	/// <param name="strText">表記するテキスト</param>
	public void SetLabelMessage(string strText)
	{
		if (m_LabelMessage != null)
		{
			m_LabelMessage.text = strText;
		}
	}

	/// <summary>
	/// レアリテックス表示
	/// </summary>
	/// <param name="nRare">レアリティー数</param>
	public void SetRare(int nRare)
	{
		// Example: nRare 2 with five sprites gives two "_01" sprites and three "_02" sprites.
		for (int i = 0; i < m_cCharaRare.Count; i++)
		{
			m_cCharaRare[i].spriteName = "ui_common_rarity_02";
		}
		for (int i = 0; i < nRare; i++)
		{
			m_cCharaRare[i].spriteName = "ui_common_rarity_01";
		}
	}


	/// <summary>
	/// ここから↓はCsvにより任意UI制御　
	/// 要素を入力すると勝手に配線してくれる
	/// </summary>

	/// ボタン配線の元
	protected void OnClickButton_00(GameObject obj)
	{
		// Ignored unless the panel is open.
		if (!m_bButtonEnableAll)
		{
			return;
		}

		//自分を閉じる命令を呼ぶ
		Anime_Close();

		//音声呼び出し
		SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01, null, false, 0f);
	}

	//===========================================================================
	//  アニメーション再生系
	//===========================================================================
	public void Anime_Open()
	{
		//OPEN状態にして
		ChangeState(UIPartsBase.STATE.Open);

		//ボタンを押せる状態にして
		m_bButtonEnableAll = true;

		//状態をオープン中にする
		m_eThisState = ECHARADETILE_STATE.eEXEC;
	}

	public void Anime_Close()
	{
		//閉じる処理が入っている
		ChangeState(UIPartsBase.STATE.Close);

		//終了するプロセスに移動する
		m_eThisState = ECHARADETILE_STATE.eEXEC_END_WAIT;

		//ボタンを常に押せない状態にして
		m_bButtonEnableAll = false;
	}

	public bool GetExec()
	{
		if (m_eThisState == ECHARADETILE_STATE.eMIN)
		{
			return false;
		}

		return true;
	}
	// コンポーネントをキャラモデルに応じて再設定する
	public void Easy_SetupModelComponent(GameObject cObj, bool bTrue, int nLayerID)
	{
		if (cObj == null) return;

		cObj.layer = nLayerID;

		Transform objLine = cObj.transform.FindChild("mesh_edge");
		Transform obj = cObj.transform.FindChild("mesh");

		SkinnedMeshRenderer SkinLine = null;

		SkinnedMeshRenderer Skin = null;
		MeshRenderer Mesh = null;

		if (objLine != null)
		{
			SkinLine = objLine.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
			if (SkinLine == null)
			{
				Mesh = objLine.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			}
		}
		if (obj != null)
		{
			Skin = obj.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		}

		//最前面を描画するmaterial(アウトライン)
		if (SkinLine != null)
		{
			m_cCharaDetileMaterials.SetFloat("_MaxOutlineSize", m_fOutLineSize);
			SkinLine.sharedMaterial = m_cCharaDetileMaterials;
		}
		if (Mesh != null)
		{
			m_cCharaDetileMaterials.SetFloat("_MaxOutlineSize", m_fOutLineSize);
			Mesh.sharedMaterial = m_cCharaDetileMaterials;
		}
		//最前面を描画するmaterial(メッシュ)
		if (Skin != null)
		{
			m_cCharaDetileMaterials.mainTexture = Skin.material.mainTexture; //テクスチャを外から取得して入れ込む
			if (Mesh != null)
			{
				m_cCharaDetileMaterials.SetFloat("_MaxOutlineSize", m_fOutLineSize);
				Mesh.sharedMaterial = m_cCharaDetileMaterials;
			}
		}

		foreach (Transform child in cObj.transform)
		{
			child.gameObject.layer = nLayerID;

			Easy_SetupModelComponent(child.gameObject, bTrue, nLayerID);
		}
	}
}
