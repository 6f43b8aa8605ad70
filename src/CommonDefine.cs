/// <summary>
/// 共通定義。
/// What a new player's stall starts with: parts, colours and weapons unlocked or owned, and the
/// stall weapon made and equipped first.
/// </summary>
public static class CommonDefine
{
	public static readonly ESUSHISTALLPARTS[]	DEFAULT_UNLOCK_STALL_PATRS	= { ESUSHISTALLPARTS.NORMAL };
	public static readonly ESUSHISTALLPARTS[]	DEFAULT_OWNED_STALL_PATRS	= { ESUSHISTALLPARTS.NORMAL };
	public static readonly int[]				DEFAULT_OWNED_STALL_COLOR	= { 0 };
	public static readonly ESUSHISTALLWEAPON[]	DEFAULT_UNLOCK_STALL_WEAPON	= { ESUSHISTALLWEAPON.GATLING };

	public const ESUSHISTALLWEAPON				DEFAULT_EQUIP_STALL_WEAPON	= ESUSHISTALLWEAPON.GATLING;
}
