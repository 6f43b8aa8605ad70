using UnityEngine;

public class UITrackBallInfo : MonoBehaviour {

	[SerializeField]
	private Animation m_cInfoAnimetion;

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name="sAnimaName">S anima name.</param>
	private void StartAnim(string sAnimaName)
	{
		// Stop before Play so a repeated start plays again from the beginning.
		foreach(AnimationState state in m_cInfoAnimetion){
			if(state.name.Contains(sAnimaName)){
				m_cInfoAnimetion.Stop ();
				m_cInfoAnimetion.Play(state.name);
				break;
			}
		}
	}

	/// <summary>
	/// アニメーションが終了したか
	/// </summary>
	/// <returns><c>true</c>, アニメーション終了, <c>false</c> otherwise.</returns>
	private bool EndAnimation(string sAnimName,ETEXT_VIEW_TYPE nType){
		// Returns true when no state matching the name still has time left, including when none
		// match.
		foreach(AnimationState state in m_cInfoAnimetion){
			if(state.name.Contains(sAnimName) && state.length > state.time ){
				return false;
			}
		}
		return true;	
	}

	/// <summary>
	/// Plays the first state whose name contains the open-arrow name.
	/// </summary>
	public void StartTrackInfoUI(){
		StartAnim("UIActionUrgeArrow_Open");
	}
}
