/*
 * Wraps one button in the weapon list. It binds the button's icon, lock and two equip-mark sprites
 * by child name. It tracks ownership through an optional StallWeaponUsrd record and reads attack
 * and price for the current or next level from the weapon data arrays, indexed by plusDamage.
 */
using UnityEngine;

public class UISushiStallWeaponList
{
    public SushiStallWeaponData m_cData;
    public StallWeaponUsrd m_cStore;
    public UIButton m_cButton;
    public UISprite m_cIcon;
    public UISprite m_cSpriteCheck;
    public UISprite m_cSpriteCheck2;
    public UISprite m_cLock;
    public bool m_bLock;

    /// <summary>
    /// Starts locked until SetStoreData or Unlock clears the lock; children with other names are
    /// ignored, and a missing sprite child leaves its field null.
    /// </summary>
    public UISushiStallWeaponList(SushiStallWeaponData cData, GameObject cButton)
    {
        m_cData = cData;
        m_cButton = cButton.GetComponent<UIButton>();
        m_bLock = true;

        for( int i = 0; i < cButton.transform.childCount; ++i )
        {
            Transform child = cButton.transform.GetChild(i);
            
            if (child.name == "Sprite_Icon")
            {
                m_cIcon = child.GetComponent<UISprite>();
                m_cIcon.spriteName = "ui_icon_" + m_cData.Mdl;
            }
            else 
            if (child.name == "Sprite_Lock")
            {
                m_cLock = child.GetComponent<UISprite>();
                m_cLock.enabled = m_bLock;
            }
            else
            if( child.name == "Sprite_Equip" ){
                m_cSpriteCheck = child.GetComponent<UISprite>();
                m_cSpriteCheck.enabled = false;
            }
            else
            if( child.name == "Sprite_Equip2" ){
                m_cSpriteCheck2 = child.GetComponent<UISprite>();
                m_cSpriteCheck2.enabled = false;
            }
        }
    }

    public void SetStoreData(StallWeaponUsrd cStore)
    {
        m_cStore = cStore;

        // A null record means the weapon is not owned, so the lock sprite shows.
        m_bLock = m_cStore == null;
        m_cLock.enabled = m_bLock;
    }

    public int GetAttack()
    {
        return m_cData.Atk[(m_cStore != null) ? m_cStore.plusDamage : 0];
    }

    public int GetNextAttack()
    {
        // Example: plusDamage 4 reads Atk[5]; without a record, this and GetNextPrice read index
        // 0.
        return m_cData.Atk[(m_cStore != null) ? m_cStore.plusDamage + 1 : 0];
    }

    public int GetNextPrice()
    {
        return m_cData.Price[(m_cStore != null) ? m_cStore.plusDamage + 1 : 0];
    }

    public int GetLevel()
    {
        // plusDamage 0 to 19 maps to levels 1 to 20, and IsLevelMax treats 19 as the top.
        return ((m_cStore != null) ? m_cStore.plusDamage : 0) + 1;
    }

    public bool IsLevelMax()
    {
        bool bRet = false;

        if( m_cStore != null ){
            bRet = m_cStore.plusDamage >= 19;
        }

        return bRet;
    }

    public void Unlock()
    {
		if (!m_bLock)
		{
			return;
		}
        m_bLock = false;
        m_cLock.enabled = m_bLock;
    }

    public void SetEquip(bool bEquip, int nStallIndex )
    {
        if( bEquip == true )
        {
            string strName = m_cSpriteCheck.spriteName;
            // Replaces the last character of the sprite name with the slot number, so slot 0 ends
            // in "1" and slot 1 in "2".
            strName = strName.Substring(0, strName.Length-1) + ((nStallIndex+1).ToString());
            m_cSpriteCheck.spriteName = strName;
        }
        m_cSpriteCheck.enabled = bEquip;
    }

     public void SetEquip2(bool bEquip, int nStallIndex )
    {
        if ( bEquip == true )
        {
            string strName = m_cSpriteCheck.spriteName;
            strName = strName.Substring(0, strName.Length-1) + ((nStallIndex+1).ToString());
            m_cSpriteCheck2.spriteName = strName;
        }
        m_cSpriteCheck2.enabled = bEquip;
    }

    public bool IsWeapon()
    {
        // Data ID 1 is not counted as a weapon.
        return m_cData.ID != 1;
    }
}
