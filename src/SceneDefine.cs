/// <summary>
/// Holds each scene name as a string constant, so code refers to a scene through one shared value
/// instead of retyping the literal.
/// </summary>
public static class SceneDefine
{
	// 全シーン名
	public	const	string	SCENE_NAME_APPSTART				= "SceneAppStart" ;
	public	const	string	SCENE_NAME_TITLE				= "SceneTitle"    ;
	public	const	string	SCENE_NAME_ACTION				= "SceneAction"   ;
	/// <summary>
	/// This is the only value with an underscore, so its text does not follow the plain camel-case
	/// pattern of the other names.
	/// </summary>
	public	const	string	SCENE_NAME_ACTION_UI			= "SceneAction_UI";
	public	const	string	SCENE_NAME_UPDATE				= "SceneUpdate"   ;
	public	const	string	SCENE_NAME_WORLD				= "SceneWorld"    ;
	public	const	string	SCENE_NAME_STATUS				= "SceneStatus"   ;
	public	const	string	SCENE_NAME_SUSHI_STALL			= "SceneSushiStall";
	public	const	string	SCENE_NAME_GACHA				= "SceneGacha";
	public	const	string	SCENE_NAME_IN_GAME_SHOP			= "SceneInGameShop";
	public	const	string	SCENE_NAME_OTHERS				= "SceneOthers";
	public	const	string	SCENE_NAME_EMPTY				= "SceneEmpty";
	public	const	string	SCENE_NAME_RESIDENT				= "SceneResident";
	public	const	string	SCENE_NAME_VIEWER_MENU			= "SceneViewerMenu";
	public	const	string	SCENE_NAME_CHARA_VIEWER			= "SceneCharaViewer";
	public	const	string	SCENE_NAME_SOUND_VIEWER			= "SceneSoundViewer";
	public	const	string	SCENE_NAME_EVENT_VIEWER			= "SceneEventViewer";
}
