/// <summary>
/// エラー発生時の delegate
/// </summary>
public delegate void OnError(string errorCode, string detail);

/// <summary>
/// 成功時の delegate
/// </summary>
public delegate void OnSuccess();
