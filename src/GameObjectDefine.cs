/// <summary>
/// Keeps two camera object names as string constants in one place.
/// </summary>
public static class GameObjectDefine
{
	// Objectの名前は直接指定しない.
	public const string CAMERA = "Camera";
	public const string CAMERA_3DUI = "3DUI_Camera";
}
