/*
 * Drives one challenge icon on the result screen. The constructor takes the food sprite and its
 * highlight from under the given icon, and uses the icon's first animation clip. StartAnimation
 * arms a delayed play, and UpdateAnimation is then called each frame to advance m_fTime and start
 * the clip once the delay has passed.
 */
using UnityEngine;

public class UIReaultChallenge {

	public UISprite m_cIcon = null;
	public UISprite m_cSushiIcon = null;
	public UISprite m_cAddLight= null;
	
	AnimationState	m_cAnimState;
	
	public float	m_fTime;
	public float	m_fWaitTime;
	public float	m_fEndTime;
	bool			m_bReqAnim;
	
	bool			m_bAnim;
	
	public bool		m_bCleared;												//削除されるか

	//========================================
	// コンストラクタ
	//========================================
	/// <summary>
	/// 初期化。
	/// </summary>
	public UIReaultChallenge(UISprite cParent,  int nFoodId){

		m_cIcon 		= cParent;
		m_cSushiIcon	= m_cIcon.transform.GetChild(0).GetComponent<UISprite>();
		m_cAddLight		= m_cSushiIcon.transform.GetChild(0).GetComponent<UISprite>();

		m_cSushiIcon.spriteName = ShopDatabaseManager.EasyGetFoodIconName(nFoodId);

		foreach(AnimationState cAnimState in m_cIcon.animation){
			m_cAnimState = cAnimState;
			break;
		};

	}
	
	//========================================
	// アップデート
	//========================================
	/// <summary>
	/// アニメーションの更新。
	/// </summary>
	public void UpdateAnimation(){
		if(m_bReqAnim){
			// bWait is taken before the frame time is added, so the clip starts on the first
			// update whose starting time is already at or past the wait. For example, with a wait
			// of 1.0 and 0.6 s frames, time reaches 1.2 on the second update and the clip plays on
			// the third, at 1.8.
			bool bWait = m_fTime < m_fWaitTime;
			m_fTime += GlobalParam.s_DeltaTime;
			
			if(!bWait && m_fTime >= m_fWaitTime){
				//SE鳴らす
				SoundManager.EasyPlaySE(SoundLabel.SE.CHALLENGE01);
				SoundManager.EasyPlaySE(SoundLabel.SE.CHALLENGE02);

				m_cIcon.animation.Play(m_cAnimState.name);
				// Seeks the clip forward by the time overshot past the wait (0.8 s in that
				// example), so it stays in step with m_fTime.
				m_cIcon.animation[m_cAnimState.name].time = m_fTime - m_fWaitTime;
				m_bReqAnim = false;
			}
		}
		else if(m_bAnim){
			m_fTime += GlobalParam.s_DeltaTime;
		}
	}
	
	//========================================
	// public関数
	//========================================
	public void StartAnimation(float fWaitTime){
		m_bReqAnim = true;
		m_bAnim = true;
		SetSushiEnable(false);
		m_fWaitTime	= fWaitTime;
		// The end time covers the delay plus one full clip length, which is the span IsAnimating
		// reports as running.
		m_fEndTime	= m_cAnimState.length + m_fWaitTime;
	}
	
	public bool IsAnimating(){
		if(m_bAnim == false){
			return false;
		}
		return m_fTime < m_fEndTime;
	}
	
	public void Finish(){
		// Only acts while still animating; once m_fTime has reached m_fEndTime it leaves the
		// sprites as they are.
		if(IsAnimating()){
			//アニメーションを止める。
			m_cIcon.animation.Stop(m_cAnimState.name);
			m_cAddLight.enabled = false;
			SetSushiEnable(true);
		}
	}
	
	public void SetSushiEnable(bool bEnable){
		m_cSushiIcon.enabled = bEnable;
	}
	
}
