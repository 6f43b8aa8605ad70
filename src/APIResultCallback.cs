/// <summary>
/// Delegate type that takes one APIResult and returns nothing.
/// </summary>
public delegate void APIResultCallback(APIResult result);
