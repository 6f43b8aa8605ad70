/*
 * Counts a result value up to a target in step with the parent object's first animation clip. The
 * constructor picks the label, highlight and boost sprites out of the parent's children by name,
 * and StartAnimation plays the clip and resets the timer. UpdateAtnimaion, called each frame,
 * scales the shown number by elapsed time over clip length, while Finish snaps to the final value
 * and stops the clip.
 */
using UnityEngine;

public class UIReaultPlate {

	public UILabel		m_cCountLabel = null;
	public UISprite		m_cAddLjght = null;
	public UISprite		m_cBoost = null;
	public GameObject	m_cParent = null;

	AnimationState		m_cCountUpAnim;

	public float		m_fTime;
	public float		m_fEndTime;

	public float		m_fValue;
	public float		m_fEndValue;

	public bool			m_bViewTime;
	
	//========================================
	// コンストラクタ
	//========================================
	/// <summary>
	/// 初期化。
	/// </summary>
	public UIReaultPlate(GameObject cParent){
		m_cParent = cParent;
		// Children with other names are skipped, and a missing one leaves its field null, which
		// the later null checks allow for.
		for(int i = 0; i < cParent.transform.childCount; i++){
			Transform cChild = cParent.transform.GetChild(i);
			if(cChild.name == "Label_Count"){
				m_cCountLabel = cChild.GetComponent<UILabel>();
			}else if(cChild.name == "Hide_Sprite_addlight_01"){
				m_cAddLjght	= cChild.GetComponent<UISprite>();
			}else if(cChild.name == "Sprite_Doubling"){
				m_cBoost	= cChild.GetComponent<UISprite>();
			}
		}
		
		foreach(AnimationState cAnimState in m_cParent.animation){
			m_cCountUpAnim = cAnimState;
			break;
		};
	}
	
	//========================================
	// アップデート
	//========================================
	public void UpdateAtnimaion(){
		m_fTime	+= GlobalParam.s_DeltaTime;
		// The progress fraction is clamped to 1, so a target of 200 with half the clip elapsed
		// shows 100.
		float fRate = m_fTime / m_fEndTime;
		if(fRate > 1f){
			fRate = 1f;
		}
		m_fValue = m_fEndValue * fRate;
		
		if(m_cCountLabel != null){
			// m_bViewTime formats the value as seconds in m:ss, so 125 shows 2:05; otherwise the
			// value is rounded and shown with group separators.
			if(m_bViewTime){
				int nMinutes	= (int)(m_fValue / 60);
				int nSecond		=  (int)(m_fValue % 60);
				m_cCountLabel.text = nMinutes.ToString("0") + ":" + nSecond.ToString("00");				
			}else{
				m_cCountLabel.text = m_fValue.ToString("N0");
			}
		}
	}
	
	//========================================
	// public関数
	//========================================
	public void StartAnimation(float fEndValue, bool bBoost = false){
		m_fEndValue	= fEndValue;
		m_cParent.animation.Play(m_cCountUpAnim.name);
		// The count-up lasts exactly one clip length, which is also what IsAnimating compares
		// against.
		m_fEndTime	= m_cCountUpAnim.length;
		m_fTime = 0f;
		
		if(m_cBoost != null && bBoost){
			m_cBoost.gameObject.SetActive(true);
		}
	}
	
	public bool IsAnimating(){
		return m_fTime < m_fEndTime;
	}
	
	public void Finish(){
		// Setting m_fTime to the end makes IsAnimating return false, and the label is written from
		// m_fEndValue directly rather than from m_fValue.
		m_fTime	= m_fEndTime;
		m_cParent.animation.Stop();
		if(m_cAddLjght != null){
			m_cAddLjght.enabled = false;
		}
		if(m_cCountLabel != null){
			if(m_bViewTime){
				int nMinutes	= (int)(m_fEndValue / 60);
				int nSecond		=  (int)(m_fEndValue % 60);
				m_cCountLabel.text = nMinutes.ToString("0") + ":" + nSecond.ToString("00");				
			}else{
				m_cCountLabel.text = m_fEndValue.ToString("N0");
			}
		}
	}
}
