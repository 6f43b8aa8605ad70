/*
 * Drives two active-skill buttons. Each frame it copies each skill's gauge into the button
 * sprites, and when a gauge fills it plays a full animation followed by a looping one. A full
 * gauge stays latched until the button is clicked; the click plays the use animation, clears the
 * latch and triggers the skill. Slots are 0-based in SetButtonGauge and the arrays, but the click
 * number is 1-based.
 */
using UnityEngine;

public class UISkillButton : UIPartsBase {
	
	[SerializeField]
	private Animation[]	m_cAnim;

	public UISprite[]	m_cGaugeSprite = new UISprite[ 2 ];
	public UISprite[]	m_cAddSprite = new UISprite[ 2 ];
	/// <summary>
	/// Last gauge value per slot, from 0 to 1; a click acts only when it is at least 1.
	/// </summary>
	private float[]		m_fPercentage = {
		1.0f, 1.0f,
	};
	private string[]	m_sAnimName = {
		"UIActionSkillFull_In","UIActionSkillFullLoop_In","UIActionSkillUse_In",
	};
	/// <summary>
	/// Full latch per slot; while it is set, SetButtonGauge ignores new values, so the gauge stays
	/// full.
	/// </summary>
	private bool[]		m_bMax = { false,false };

	/// <summary>
	/// The most recently started instance, read by the static accessors.
	/// </summary>
	private static UISkillButton	s_cInstance = null;

	//===================================
	// 汎用
	//===================================
	protected void Start ()
	{
		s_cInstance = this;

		for( int i = 0; i < 2; i++ ){
			// Locked skills start empty and unlocked ones start full.
			m_fPercentage[i] = GameParam.IsUnlockActiveSkill( i ) ? 1.0f : 0.0f;
			SetButtonGauge( i , m_fPercentage[i] );
		}
	}
	
	void Update ()
	{	
		//アクセサリをつけていなかったら消す
		if( GameParam.IsUnlockActiveSkill( 0 ) ){
			SetButtonGauge( 0 , GameParam.GetPlayerSkillGauge( 0 ) );
		} else {
			SetButtonGauge( 0 , 0.0f );
		}

		if( GameParam.IsUnlockActiveSkill( 1 ) ){
			SetButtonGauge( 1 , GameParam.GetPlayerSkillGauge( 1 ) );
		} else {
			SetButtonGauge( 1 , 0.0f );
		}

		for( int i = 0; i < 2; i++ ){
			// When the full-in clip has finished, the looping clip starts; EndAnimation also
			// returns true when no clip name matches.
			if (m_cAnim != null && m_cAnim[i] != null && EndAnimation (m_cAnim[i], "UIActionSkillFull_In")) {

				StartAnim (m_cAnim[i], "UIActionSkillFullLoop_In");
			}
		}
	}

	//===================================
	// 関数
	//===================================
	public static UISkillButton GetInstance()
	{
		return s_cInstance;
	}

	/// <summary>
	/// Sets the animation.
	/// </summary>
	/// <param name="cAnim">C anim.</param>
	/// <param name="sAnimaName">S anima name.</param>
	private void StartAnim(Animation cAnim,string sAnimaName)
	{
		// Only the first clip whose name contains the given text is played.
		foreach(AnimationState state in cAnim){
			if(state.name.Contains(sAnimaName)){
				cAnim.Play (state.name);
				break;
			}
		}
	}

	/// <summary>
	/// アニメーションが終了したか
	/// </summary>
	/// <returns><c>true</c>, アニメーション終了, <c>false</c> otherwise.</returns>
	private bool EndAnimation(Animation cAnim,string sAnimaName){
		foreach(AnimationState state in cAnim){
			if(state.name.Contains(sAnimaName) && state.length > state.time ){
				return false;
			}
		}
		return true;					  					    					  					  
	}
	
	/// <summary>
	/// クリック時処理
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="nNum">Number.</param>
	public override void OnClick_Select(GameObject obj, int nNum)
	{
        if (nNum > 2 )
        {
			return;
		}
	
		//戦闘中でないと使えない
		if (!CharaManager.CheckSkillAction()) {
			return;
		}
	
		// Button 1 maps to slot 0, button 2 to slot 1.
		if (m_fPercentage [nNum-1] >= 1.0f) {
			m_cAnim[nNum-1].Stop ();
			m_cAnim[nNum-1].Play (m_sAnimName[2]);
			m_bMax [nNum-1] = false;
			base.OnClick_Select (obj, nNum);

			// The skill sound plays only when SetPlayerSkill returns true.
			bool sushiokCheck = CharaUtil.SetPlayerSkill (nNum-1,true);
			
			//すしおくの容量が空いていない時音はならさない
			if( sushiokCheck ){
				SoundManager.EasyPlaySE(SoundLabel.SE.PL_SKILL01);
			}
		}
	}

	/// <summary>
	/// ボタンゲージを増やす
	/// </summary>
	/// <param name="nNum">Number.</param>
	/// <param name="fPercentage">F percentage.</param>
	public void SetButtonGauge( int nNum , float fPercentage )
	{
		if( nNum > 2 ){
			return;
		}

		if (m_bMax [nNum])
		{
			return;
		}

		m_fPercentage[nNum] = fPercentage;

		if( m_cGaugeSprite[nNum] != null ){
			// The sprite fill shows the missing part: a gauge of 0.25 gives a fill of 0.75, and a
			// full gauge gives 0, which triggers the full animation below.
			m_cGaugeSprite[nNum].fillAmount = 1.0f - fPercentage;
		}

		if( m_cAddSprite[nNum] != null ){
			m_cAddSprite[nNum].gameObject.SetActive( fPercentage >= 1.0f );

			//満タンならInチェンジにしておいてくれると、のちのLoopチェンジ処理が行われる
			if (m_cGaugeSprite[nNum].fillAmount <= 0.0f) {
				if (m_cAnim != null && m_cAnim [nNum] != null) {
					StartAnim (m_cAnim[nNum], "UIActionSkillFull_In");
				}
				// Once set here, only a click clears the latch.
				m_bMax [nNum] = true;
			}
		}
	}

	public static void SetButtonVisible( bool bVisible )
	{
		// Shows or hides the whole button object of the registered instance, and does nothing
		// before any Start has run.
		if( s_cInstance != null && s_cInstance.gameObject != null ){
			s_cInstance.gameObject.SetActive( bVisible );
		}
	}

}
