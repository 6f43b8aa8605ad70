/*
 * Common base for stage objects. It holds a status and a type with accessors, plus virtual hooks
 * that subclasses override. SetLost takes an object out of play by lifting it to y 50 and marking
 * it lost.
 */
using UnityEngine;


// オブジェクト処理

public class ObjectBase : MonoBehaviour {
	// オブジェクトの回転指定
	public enum EOBJECT_ROTATE : int {
		eROTATE_NONE = 0,				// 回転なし
		eROTATE_RANDOM,					// ランダム回転を行う
		eROTATE_RIGHT_ANGLE,			// 直角くらいで回転を行う（１枚板など）
	}

	protected EOBJECT_STATUS	m_eStatus;
	protected EOBJECT_TYPE	m_eType;


	/***********************************************************/
	
	// 初期化
	protected void StartBase () {
		// Subclasses call this and then set their own type, so this minimum value remains only if
		// they do not.
		this.m_eType = EOBJECT_TYPE.eOBJECT_TYPE_MIN;
	}
	
	// 状態設定
	public void SetStatus( EOBJECT_STATUS eStatus ){
		this.m_eStatus = eStatus;
	}
	
	// 状態取得
	public EOBJECT_STATUS GetStatus(){
		return( m_eStatus );
	}

	// 種類取得
	public EOBJECT_TYPE GetObjectType(){
		return( this.m_eType );
	}

	// 通常状態かどうか
	public bool IsNormalStatus(){
		return( m_eStatus == EOBJECT_STATUS.eNORMAL );
	}
	
	// 消滅状態かどうか
	public bool IsLostStatus(){
		return( m_eStatus == EOBJECT_STATUS.eLOST );
	}
		
	// 消滅
	public void SetLost(){
		Vector3 vWk = this.transform.position;
		vWk.y = 50f;
		this.transform.position = vWk;
		
		m_eStatus = EOBJECT_STATUS.eLOST;
	}
	
	// オブジェクトの動作
	public virtual void ActionObject() {
		
	}
	
	// パラメータの設定
	public virtual void SettingParameter(MapGimmickData cGimmickData) {
		
	}
	
	/// <summary>
	/// Settings the effective value.効果値の設定
	/// </summary>
	/// <param name="nValue">プレイヤーに与える効果値.</param>
	public virtual void SettingEffectiveValue(int nValue) {
		
	}

	// 表示設定
	public virtual void SetView( bool bView ) {
		
	}
	
}
