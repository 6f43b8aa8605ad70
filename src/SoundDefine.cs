/// <summary>
/// Collects sound constants: zeros for undefined BGM, SE and sound handle, and aliases that map UI
/// events to SoundLabel.SE entries. It also holds a distance for master labels without rolloff and
/// a noise-cut sample count. SE_SELECT_BUTTON and SE_SELECT_ICON share SELECT02.
/// SOUND_NOISE_CUT_SAMPLE is a mutable static field; every other member is const.
/// </summary>
public static class SoundDefine {
	// BGMのアンディファインド
	public const int SOUND_BGM_UNDEFINE = 0;	// ラベルではないのでEnumに入れない

	// SEのアンディファインド
	public const int SOUND_SE_UNDEFINE = 0;	// ラベルではないのでEnumに入れない

	//===========================================
	// ラベリング
	//===========================================

	// ダイアログクローズ
	public const SoundLabel.SE SE_ENTER_BUTTON = SoundLabel.SE.ENTER01;

	// メニュー画面(トップ)
	public const SoundLabel.SE SE_ENTER_TOPMENU = SoundLabel.SE.MENU01;

	// エラー表示
	public const SoundLabel.SE SE_ENTER_ERROR = SoundLabel.SE.ERROR01;

	// ボタン押下
	public const SoundLabel.SE SE_SELECT_BUTTON	= SoundLabel.SE.SELECT02;

	// アイコン:寿司屋のアイコン？
	public const SoundLabel.SE SE_SELECT_ICON_SUSHI = SoundLabel.SE.SELECT01;

	// アイコン
	public const SoundLabel.SE SE_SELECT_ICON = SoundLabel.SE.SELECT02;

	// ウィンドウ 出現
	public const SoundLabel.SE SE_WINDOW_IN = SoundLabel.SE.WINDOW01;

	// キャンセル押下
	public const SoundLabel.SE SE_CANCEL_BUTTON = SoundLabel.SE.CANCEL01;

	//===========================================

	// マスターラベルがRollOffなしだとき距離を現す
	public const float NO_ROLLOFF_RANGE = 10000.0f;

	// サウンドハンドルのアンディファインド
	public const uint	SOUND_HANDLE_UNDEFINE = 0;

	// ノイズカット
	public static int SOUND_NOISE_CUT_SAMPLE = 1152;
}
