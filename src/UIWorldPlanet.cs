using UnityEngine;
using System.Collections.Generic;

//=========================================================================
/**
惑星パーツ
*/
//=========================================================================
public class UIWorldPlanet
{
	public UIButton		m_cButton				= null;	//	タッチ
	public UISprite		m_cPlanet				= null;	//	惑星
	public UISprite		m_cPlanetBack			= null;
	public UISprite		m_cCompleted			= null;	//	クリアフォルダ
	public UISprite		m_cClear				= null;	//	クリアチェック
	public UISprite		m_cNew					= null;	//	NEW
	public UILabel		m_cRank					= null;	//	表示ランク数値
	public UISprite		m_cProgress				= null;	//	惑星解放ゲージ
	public UISprite		m_cProgressBG			= null;	//	惑星解放ゲージ
	public UILabel		m_cNumProgress			= null;	//	惑星解放数値

	public	PlanetData	m_cPlanetData			= null;	//	惑星データベース
	public	PlanetParameter	m_cPlanetParam		= null;	//	惑星パラメーター

	public UIWidget m_cObj_Blind = null;

	public bool			m_bNew;			//	初めて？
	/// <summary>
	/// Despite the comment, this flag goes with m_cCompleted, the cleared folder sprite.
	/// </summary>
	public bool			m_bComp;		//	開放できる？
	public bool			m_bClear;		//	クリアー済み？
	/// <summary>
	/// Kept as a count of clears, next to m_nChaleengetCount, the count of attempts.
	/// </summary>
	public int			m_nChaleengetClear;	//	挑戦回数クリア
	public int			m_nChaleengetCount;	//	挑戦回数
	public bool			m_bEnable;		//	有効か

}//public class UIWorldPlanet
public class UIWorldGalaxy 
{
	public GameObject						m_cParent;		//	親オブジェクト
	/// <summary>
	/// Planets are keyed by planet ID, not by display order. The initial capacity of 16 only sizes
	/// the table; more planets can still be added.
	/// </summary>
	public Dictionary<int/*Planet ID*/, UIWorldPlanet>	m_cPlanet	= new Dictionary<int/*Planet ID*/, UIWorldPlanet>( 16 );				//	惑星
}
