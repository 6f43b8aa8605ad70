/*
 * Drops a projectile onto the player's position from above. ActionObjectFall places a shadow and
 * the bullet child at a point jittered around the player; then each unpaused Update grows the
 * shadow and lowers the bullet. Once the bullet's world height goes below 0, it plays the impact
 * once and damages the player if close enough. Below -5 both are hidden and the object idles until
 * the next drop. Start must have found both children first.
 */
using UnityEngine;

public class CharaObjectFall : MonoBehaviour
{
	const int FALL_DISTANCE = 6;
	const float FALL_ENABLE_DISTANCE_SQUARE = 100.0f;
	const float FALL_DAMAGE_DISTANCE_SQUARE = 1.6f;
	const float FALL_INTERVAL_MIN = 4.0f;
	const float FALL_INTERVAL_MAX = 8.0f;
	const float FALL_SCALE_MIN = 0.3f;
	const float FALL_SCALE_MAX = 1.0f;
	const float FALL_SCALE_RATE = 0.03f;
	const float FALL_MOVE_RATE = 1.0f;
	const float FALL_INIT_HEIGHT = 30.0f;

	bool m_bFallObject;
	bool m_bEffectFlag;
	CharaBase	m_cOwner;
	MotionData m_cOwnerMotion;
	GameObject  m_cFallShadow;
	GameObject  m_cFallObject;
	ObjectFallBullet m_cFallBullet;

	float m_fShadowScale = FALL_SCALE_MAX;


    void Start()
    {
        m_bFallObject = false;
        m_bEffectFlag = false;

        // Both children stay hidden until ActionObjectFall enables them.
        m_cFallShadow = transform.FindChild("shadow").gameObject;
        if (m_cFallShadow != null)
        {
            if (m_cFallShadow.renderer != null)
            {
                m_cFallShadow.renderer.enabled = false;
            }
        }

        m_cFallObject = transform.FindChild("bullet").gameObject;
        if (m_cFallObject != null)
        {
            if (m_cFallObject.renderer != null)
            {
                m_cFallObject.renderer.enabled = false;
            }
            m_cFallBullet = m_cFallObject.GetComponent<ObjectFallBullet>();
            if (m_cFallBullet != null)
            {
                m_cFallBullet.SettingParent(gameObject);
            }
        }
    }

	public void Update()
	{
		CharaPlayer cPlayer;

		if (GameParam.GetPauseFlag ()) {
			return;
		}

		if (!m_bFallObject) {
			return;
		}
		
		cPlayer = CharaManager.GetPlayerChara();
		
		// Grows from 0.3 by 0.03 per Update and clamps at 1.0: 0.3 + 0.03 × 23 = 0.99, so the 24th
		// call reaches the cap.
		m_fShadowScale += FALL_SCALE_RATE;
		if (m_fShadowScale > FALL_SCALE_MAX) {
			m_fShadowScale = FALL_SCALE_MAX;
		}
		
		Vector3 vShadowPos = GlobalParam.vZero;
		vShadowPos.x = vShadowPos.y = vShadowPos.z = m_fShadowScale;
		
		m_cFallShadow.transform.localScale = vShadowPos;
		
		Vector3 vBulletPos = m_cFallObject.transform.localPosition;
		// One unit per Update, not scaled by frame time, so a 30-unit drop takes about 30 calls.
		vBulletPos.y -= FALL_MOVE_RATE;
		m_cFallObject.transform.localPosition = vBulletPos;
		
		float fBulletPosHeight = m_cFallObject.transform.position.y;
		// m_bEffectFlag limits the impact to one per drop.
		if (fBulletPosHeight < 0.0f && !m_bEffectFlag) {
			Vector3 vHitPoint = m_cFallObject.transform.position;
			vHitPoint.y = 0.5f;
			SoundManager.EasyPlaySE(SoundLabel.SE.FALL03,m_cFallObject,false,0.0f);
			EffectManager.EasyPlayEffect(EffectID.EEFECT_ID.eEF_FRK_01, ref vHitPoint, true);

			Vector3 vLength = cPlayer.m_vPos - vHitPoint;
			// Squared distance 1.6, so a player within about 1.26 units horizontally of the impact
			// is hit.
			if (UtilMath.GetLengthSQXZ(ref vLength) <  FALL_DAMAGE_DISTANCE_SQUARE) {
				// The push direction is the horizontal unit vector from the impact toward the
				// player, scaled to length 0.5.
				vLength.y = 0.0f;
				vLength.Normalize();
				vLength *= 0.5f;
				int nDamageValue = m_cOwner.CalcAttack(m_cOwner, cPlayer);		//ダメージ値計算
				cPlayer.CalcObjectDamage(nDamageValue,ref vLength, ECHARA_ATTACKTYPE.eNPC);		//ダメージを与える
				cPlayer.CheckConditionAttackMotion(m_cOwnerMotion);	//ダメージを受けたらアクション変更
			}

			m_bEffectFlag = true;
		}

		if (fBulletPosHeight < -5.0f) {
			m_bFallObject = false;
			m_bEffectFlag = false;
			
			m_cFallShadow.renderer.enabled = false;
			m_cFallObject.renderer.enabled = false;
		}
	}

	public void ActionObjectFall(CharaBase cAttackChara,MotionData cMotionData)
	{
		Vector3 vPos = GlobalParam.vZero;
		m_cOwner = cAttackChara;
		m_cOwnerMotion = cMotionData;

		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if (cPlayer != null) {
			vPos = cPlayer.m_vPos;
		}
		// The root sits on the player; the shadow and bullet use x and z each offset by 1 - 2 ×
		// Random.value, which lies between -1 and +1.
		gameObject.transform.position = vPos;
		
		//x,zの座標は少しランダムにする
		vPos.x += 1.0f - Random.value * 2.0f;
		vPos.z += 1.0f - Random.value * 2.0f;
		
		//影のスケールを設定
		m_fShadowScale = FALL_SCALE_MIN;
		
		Vector3 vScale = GlobalParam.vZero;
		vScale.x = vScale.y = vScale.z = m_fShadowScale;
		
		m_cFallShadow.renderer.enabled = true;
		m_cFallShadow.transform.position = vPos;
		m_cFallShadow.transform.localScale = vScale;
		
		//玉の座標を上空に設定
		vPos.y += FALL_INIT_HEIGHT;
		m_cFallObject.renderer.enabled = true;
		m_cFallObject.transform.position = vPos;
		
		//トビウオ予告音をここで鳴らしてあげれば・・・。
		SoundManager.EasyPlaySE(SoundLabel.SE.FALL02,gameObject,true,0.0f);
		
		m_bEffectFlag = false;
		m_bFallObject = true;
	}
}
