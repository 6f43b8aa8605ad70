/*
 * Plain data holder pairing a type code from the constants below with a time, a GameObject and a
 * money amount.
 */
using UnityEngine;

public class BallonInfo
{
	public const int NORMAL = 1;

	public const int ANGER = 2;

	public const int SAD = 3;

	public const int FINE = 4;

	public const int SUSHI = 5;

	public const int SILENT = 6;

	public const int STALL = 7;

	/// <summary>
	/// One past the highest code, STALL.
	/// </summary>
	public const int MAX = 8;

	public int m_nType;

	public float m_fTime;

	public GameObject m_cGameObject;

	public int m_nMoney;
}
