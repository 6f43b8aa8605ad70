using System;

/// <summary>
/// 保存しない一時パラメータ。
/// The Kii login, device ID and login date of this run, and whether the login bonus dialog is due.
/// </summary>
public class GameParamTemp
{
	public string	m_KiiLoginName		= string.Empty;
	public string	m_KiiPassword		= string.Empty;
	public string	m_DeviceID			= string.Empty;
	public DateTime	m_LoginDate;
	public bool		m_bLoginBonusDialog	= true;
}
