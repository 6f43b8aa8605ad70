/// <summary>
/// 所持している寿司屋台のパーツ・武器・色。
/// Parts and weapons are packed lists with a count; colours are bit flags 0..STALL_PAINT_MAX.
/// </summary>
public class StoreLcld
{
	public int						m_nSushiStallPartsNum;
	public int[]					m_nSushiStallParts		= new int[ LimitDefine.STALL_TYPE_MAX ];

	public int						m_nSushiStallWeaponNum;
	public StoreSushiStallWeapon[]	m_nSushiStallWeapon		= new StoreSushiStallWeapon[ LimitDefine.STALL_WEAPON_MAX ];

	public byte[]					m_nSushiStallColor		= new byte[ LimitDefine.STALL_PAINT_MAX / 8 + 1 ];
}
