using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// お客さんの吹き出し.
/// Pops balloons over shop customers: a face balloon per BallonInfo kind, or a balloon with a
/// sushi icon. Each balloon is a copy of a template sprite, reused once it has gone; it is placed
/// above the given transform and hides itself when its show time has run out. The caller may move
/// it meanwhile and gets the show time back to count down with.
/// </summary>
public class ShopBalloon : MonoBehaviour
{
	[SerializeField]
	private UISprite m_cFaceBase;			// 顔の吹き出しの元
	[SerializeField]
	private UISprite m_cSushiBase;			// お寿司の吹き出しの元
	[SerializeField]
	private float m_fShowTime = 2.0f;		// 表示時間(秒)

	private List<BallonInfo> m_lcBalloon = new List<BallonInfo>();

	private void Start()
	{
		// The templates are only copied, never shown.
		m_cFaceBase.gameObject.SetActive( false );
		m_cSushiBase.gameObject.SetActive( false );
	}

	/// <summary>
	/// 顔の吹き出しを出す. nType is a BallonInfo kind (NORMAL to STALL); it picks the sprite
	/// "ui_balloon_face_NN".
	/// </summary>
	public GameObject ShowIconFace( int nType, Transform trn, float fOffsetY, ref float fAnimTime )
	{
		BallonInfo cInfo = Show( m_cFaceBase, nType, trn, fOffsetY );
		cInfo.m_cGameObject.GetComponent<UISprite>().spriteName = "ui_balloon_face_" + nType.ToString("00");
		fAnimTime = cInfo.m_fTime;
		return cInfo.m_cGameObject;
	}

	/// <summary>
	/// お寿司の吹き出しを出す. nFoodID picks the food's icon from the shop database.
	/// </summary>
	public GameObject ShowIconShushi( int nFoodID, Transform trn, float fOffsetY )
	{
		BallonInfo cInfo = Show( m_cSushiBase, BallonInfo.SUSHI, trn, fOffsetY );
		cInfo.m_cGameObject.GetComponent<UISprite>().spriteName = ShopDatabaseManager.EasyGetFoodIconName( nFoodID );
		return cInfo.m_cGameObject;
	}

	/// <summary>
	/// Takes a gone balloon made from the same template, or copies the template, and starts it.
	/// </summary>
	private BallonInfo Show( UISprite cBase, int nType, Transform trn, float fOffsetY )
	{
		BallonInfo cInfo = null;
		for( int i = 0; i < m_lcBalloon.Count; i++ )
		{
			BallonInfo cCheck = m_lcBalloon[i];
			if( cCheck.m_fTime <= 0.0f && cCheck.m_cGameObject.name == cBase.name )
			{
				cInfo = cCheck;
				break;
			}
		}
		if( cInfo == null )
		{
			cInfo = new BallonInfo();
			UISprite cSprite = Instantiate( cBase ) as UISprite;
			cSprite.transform.parent = cBase.transform.parent;
			cSprite.transform.localScale = cBase.transform.localScale;
			cSprite.name = cBase.name;
			cInfo.m_cGameObject = cSprite.gameObject;
			m_lcBalloon.Add( cInfo );
		}

		cInfo.m_nType = nType;
		cInfo.m_fTime = m_fShowTime;
		cInfo.m_nMoney = 0;
		cInfo.m_cGameObject.transform.position = trn.position + new Vector3( 0.0f, fOffsetY, 0.0f );
		cInfo.m_cGameObject.SetActive( true );
		return cInfo;
	}

	private void Update()
	{
		for( int i = 0; i < m_lcBalloon.Count; i++ )
		{
			BallonInfo cInfo = m_lcBalloon[i];
			if( cInfo.m_fTime > 0.0f )
			{
				cInfo.m_fTime -= GlobalParam.s_DeltaTime;
				if( cInfo.m_fTime <= 0.0f )
				{
					cInfo.m_fTime = 0.0f;
					cInfo.m_cGameObject.SetActive( false );
				}
			}
		}
	}
}
