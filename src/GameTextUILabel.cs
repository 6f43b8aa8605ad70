using UnityEngine;
using System;

// UILabel の Update() で text 値が毎フレーム更新されてしまうので
// Update() 内の更新処理を無効化するため ExecuteInEditMode 属性を付ける
[ExecuteInEditMode]
// UILabel コンポーネントが必要
[RequireComponent(typeof(UILabel))]
public class GameTextUILabel : MonoBehaviour {
	EGAMETEXT m_gameTextID;

	// ゲーム上には表示しないが、シリアライズが必要なので HideInspector と SerializeField を付ける
	[UnityEngine.SerializeField]
	[HideInInspector]
	private string strGameTextLabel;

	// ゲームオブジェクトが作成されたとき
	private void Awake() {
		// ゲームテキストを取得しセットする (this.textLabel への直アクセスは getter/setter を通らないので不可)
		string text = strGameTextLabel;
		// Clearing the field first stops the setter's same-value check from skipping the lookup.
		strGameTextLabel = string.Empty;
		GameTextLabel = text;
	}

	/// <summary>
	/// 編集可能なプロパティ
	/// インスペクタから直接編集した場合は setter を通らないので注意
	/// </summary>
	public string GameTextLabel
	{
		get { return strGameTextLabel; }
		set
		{
			// ゲームテキストを取得し反映する (多重代入回避)
			if (strGameTextLabel == value) {
				return;
			}
			strGameTextLabel = value;
			// 表示テキストを変換するインスタンスがあるかチェック
			// なければ作る
			try
			{
				// Case-sensitive parse; an unknown name shows the TAG_ERROR text instead of
				// throwing.
				m_gameTextID = (EGAMETEXT)Enum.Parse(typeof(EGAMETEXT), strGameTextLabel, false);
			}
			catch(System.ArgumentException)
			{
				//イニシャルはエラーにする。
				m_gameTextID = EGAMETEXT.TAG_ERROR;
			}
			if(GameText.GetInstance() == null)
			{
				GameText.CreateInstance();
			}
			this.GetComponent<UILabel>().text = GameText.GetInstance().GetText(m_gameTextID);
		}
	}


	
	/// <summary>
	/// 編集した際に変換もしてくれるEnum
	/// </summary>
	public EGAMETEXT GameTextId
	{
		get
		{
			// DUMMY means not yet resolved, so the id is parsed again, this time ignoring case,
			// from the stored label.
			if(m_gameTextID == EGAMETEXT.DUMMY)
			{
				try
				{
					m_gameTextID = (EGAMETEXT)Enum.Parse(typeof(EGAMETEXT), strGameTextLabel, true);
				}
				catch(System.ArgumentException)
				{
					m_gameTextID = EGAMETEXT.DUMMY;
					strGameTextLabel = string.Empty;
				}
			}
			return m_gameTextID;
		}
		set
		{
			string gameText = value.ToString();
			if (strGameTextLabel == gameText) {return;}
			// Goes through the label setter so the id and the displayed text are both updated.
			GameTextLabel = gameText;
		}
	}


	/// <summary>
	/// Builds the path from the root down by recursing to the parent first, e.g.
	/// "Root/Panel/Label".
	/// </summary>
	public static string GetGameObjectPath(GameObject cGO, string strPath = null)
	{
		if(cGO == null)
		{
			return "[ERROR]";
		}
		
		if(cGO.transform.parent!=null)
		{
			strPath = GetGameObjectPath(cGO.transform.parent.gameObject, strPath);
		}
		if(strPath == null)
		{
			
			strPath = cGO.name;
		}else{
			strPath = strPath+"/"+cGO.name;
		}
		return strPath;
	}
}
