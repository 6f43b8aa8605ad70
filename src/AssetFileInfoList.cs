using System.Collections.Generic;

/// <summary>
/// ダウンロードするアセットファイルの一覧（アセットリストの KiiObject の本文の JSON）.
/// </summary>
public class AssetFileInfoList
{
	public List<AssetFileInfo>	items = new List<AssetFileInfo>();	// アセットファイル情報
}
