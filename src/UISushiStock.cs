/*
 * Shows the player's stock of carried foods as a list of rows. Start caches the row objects under
 * m_cListParent and registers the UI. UIStart opens the window and rebuilds the rows from
 * GameParam each time. Rows beyond the cached ones are cloned from the first row and stacked at a
 * fixed spacing. Rows past the current count are hidden rather than destroyed, so the row list
 * only grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISushiStock : UIPartsBase {

	public enum EBUTTON_TYPE
	{
		/// <summary>
		/// Values start at 1.
		/// </summary>
		eSTORE = 1,
		eUNPAID,

	};

	public class UIListData
	{
		public GameObject	m_cObject;

		public UILabel	m_cSushiName;
		public UISprite m_cSushiIcon;
		public UISprite m_cGenreIcon;
		public UILabel	m_cMoneyCount;
		public UILabel	m_cStoreCount;
	};

	[SerializeField]
	private GameObject					m_cListParent;
	/// <summary>
	/// Vertical step between rows; Start measures it from the first two rows, and this default
	/// applies otherwise.
	/// </summary>
	private float						m_fOffsetY = -120.0f;

	/// <summary>
	/// Grows when SetupObject clones rows and never shrinks.
	/// </summary>
	private List<UISushiStock.UIListData>	m_lSushiList = new List<UIListData>(32);

	//生成
	protected void Start ()
	{
        m_eState = STATE.Close;

		for (int i = 0; i < m_cListParent.transform.childCount; i++)
		{
			UIListData data = new UIListData();
			data.m_cObject = m_cListParent.transform.GetChild(i).gameObject;

			// Each row must have its icon, name and price at children 0 to 2 and its stock count
			// at child 7.
			data.m_cSushiIcon = data.m_cObject.transform.GetChild(0).GetComponent<UISprite>();
			data.m_cSushiName = data.m_cObject.transform.GetChild(1).GetComponent<UILabel>();
			data.m_cMoneyCount = data.m_cObject.transform.GetChild(2).GetComponent<UILabel>();
			data.m_cStoreCount = data.m_cObject.transform.GetChild(7).GetComponent<UILabel>();

			m_lSushiList.Add(data);
		}

		if (m_lSushiList.Count >= 2) {
			// For example, rows at y 0 and -120 give a step of -120.
			m_fOffsetY = m_lSushiList [1].m_cObject.transform.localPosition.y - m_lSushiList [0].m_cObject.transform.localPosition.y;
		}

        // Registers this UI with the scene manager under eUISUSHISTOCK.
        UISceneManager.AddUI(this, EUI_TYPE.eUISUSHISTOCK);
    }

	//UI起動開始(非管理)
	public override void UIStart()
	{
		if(GetState() != STATE.Open){
			ChangeState(STATE.Open);
		}

        // Rebuilt on every open, so the list shows the stock at the moment the window opens.
        CreateList();

        SoundManager.EasyPlaySE(SoundLabel.SE.WINDOW01);
	}

	//UI消去(非管理)
	public override void UIClose()
	{
        if (GetState () != STATE.Close)
        {
            ChangeState(STATE.Close);
        }
    }


	void Update()
	{
	
	}

	/// <summary>
	/// リスト表示の更新
	/// </summary>
	private void UpdateListView(int nListCount)
	{
		for (int i = 0; i < m_lSushiList.Count; i++)
		{
			// Rows beyond the count are hidden but kept for reuse.
			if (i < nListCount)
			{
				m_lSushiList[i].m_cObject.SetActive(true);
			}
			else
			{
				m_lSushiList[i].m_cObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// リストの生成
	/// </summary>
	private void CreateList()
	{
		int nCount = 0;

		nCount = GameParam.GetActionFoodNum();

		SetupObject(nCount);

		UpdateListView(nCount);
	}

	/// <summary>
	/// リストの情報設定
	/// </summary>
	private void SetupObject(int nSushiCount)
	{
		for (int i = 0; i < nSushiCount; i++)
		{
			ActionFood food = GameParam.GetActionFood( i );
			// Name, price and icon come from the shop entry for the food's ID, while the displayed
			// count comes from the carried food itself.
			ShopFood shopFood = ShopDatabaseManager.GetInstance().GetFood(food.m_nID);

			// Needs at least one cached row, because clones are copied from row 0.
			if (i >= m_lSushiList.Count)
			{
				UIListData data = new UIListData();

				data.m_cObject = Instantiate(m_lSushiList[0].m_cObject) as GameObject;
				data.m_cObject.transform.parent = m_lSushiList[0].m_cObject.transform.parent;
				data.m_cObject.transform.localScale = GlobalParam.vOne;
				// The new row goes below the last one: with a step of -120 and five rows already
				// in the list, it sits at row 0's y minus 600.
				data.m_cObject.transform.localPosition = new Vector3(m_lSushiList[0].m_cObject.transform.localPosition.x, m_lSushiList[0].m_cObject.transform.localPosition.y + m_fOffsetY * m_lSushiList.Count, 0.0f);
				data.m_cObject.name = "Panel" + i.ToString();

				data.m_cObject.SetActive(true);

				data.m_cSushiIcon = data.m_cObject.transform.GetChild(0).GetComponent<UISprite>();
				data.m_cSushiName = data.m_cObject.transform.GetChild(1).GetComponent<UILabel>();
				data.m_cMoneyCount = data.m_cObject.transform.GetChild(2).GetComponent<UILabel>();
				data.m_cStoreCount = data.m_cObject.transform.GetChild(7).GetComponent<UILabel>();

				data.m_cSushiName.text = shopFood.Name;
				data.m_cMoneyCount.text = shopFood.Price.ToString();
				data.m_cStoreCount.text = food.m_nNum.ToString();
				data.m_cSushiIcon.spriteName = shopFood.TexName;
	
				m_lSushiList.Add(data);
			}
			else
			{
				m_lSushiList[i].m_cSushiName.text = shopFood.Name;
				m_lSushiList[i].m_cMoneyCount.text = shopFood.Price.ToString();
				m_lSushiList[i].m_cStoreCount.text = food.m_nNum.ToString();
				m_lSushiList[i].m_cSushiIcon.spriteName = shopFood.TexName;
			}
		}
	}

	/// <summary>
	/// キャンセル時処理
	/// </summary>
	/// <param name="obj">Object.</param>
    public override void OnClick_Cancel( GameObject obj )
	{
        // Returns to the top pause menu.
        SceneAction_UI.EasySetActiveUIPauseTop( true, true );

        //ステータスメニューを戻す処理
        SoundManager.EasyPlaySE(SoundLabel.SE.CANCEL01);
    }

    /// <summary>
    /// クリック時処理
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="nNum">Number.</param>
    public override void OnClick_Select( GameObject obj, int nNum )
	{
	}
}
