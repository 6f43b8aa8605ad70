/// <summary>
/// Every value here is an implicit running number, so inserting, removing or reordering a member
/// renumbers everything after it, and any stored or serialized value then points at a different
/// sound.
/// </summary>
public static class SoundLabel {
	/// <summary>
	/// Numbering starts at 1 with no member for 0, so default(BGM) is an unnamed value. TITLE is
	/// pinned to 2 and the rest count up from it, so BATTLE_NORMAL_01 = 3 and RESULT_01 = 21.
	/// </summary>
	public enum BGM : int {
		DUMMY = 1,			//!< ダミー
		TITLE = 2,			//!< タイトル画面用
		BATTLE_NORMAL_01,	//!< バトル画面用(通常1)
		BATTLE_NORMAL_02,	//!< バトル画面用(通常2)
		BATTLE_NORMAL_03,	//!< バトル画面用(通常3)
		BATTLE_NORMAL_04,	//!< バトル画面用(通常4)
		BATTLE_NORMAL_05,	//!< バトル画面用(通常5)
		BATTLE_NORMAL_06,	//!< バトル画面用(通常6)
		BATTLE_NORMAL_07,	//!< バトル画面用(通常7)
		BATTLE_BOSS_01,		//!< バトル画面用(ボス)
		BATTLE_EVENT_01 ,	//!< バトル画面用(イベント)
		CUTIN_01		,	//!< カットイン用
		GAMEOVER_01,		//!< ゲームオーバー画面用
		SPACE_01,			//!< 宇宙SE
		CUSTOMIZE_01,		//!< 武器カスタマイズ画面用
		EVENT_01,			//!< イベント用(感動系)
		EVENT_02,			//!< イベント用(平穏系)
		EVENT_03,			//!< イベント用(ボス会話系)
		GACHA_01,			//!< ガチャ演出用
		GACHA_02,			//!< ガチャ演出用(SR)
		RESULT_01,			//!< 戦闘結果用

		/// <summary>
		/// The loop variants sit after RESULT_01 and take 22 to 24. New tracks belong after
		/// BATTLE_EVENT_01_LOOP; placing them earlier shifts these three.
		/// </summary>
		BATTLE_NORMAL_02_LOOP,	//!< バトル画面用(通常2)
		BATTLE_BOSS_01_LOOP,	//!< バトル画面用(ボス)
		BATTLE_EVENT_01_LOOP,	//!< バトル画面用(イベント)
	}
	
	/// <summary>
	/// NON = 0 is the default and empty value, and every later member counts up from it, so
	/// WINDOW01 = 1 and WINDOW02 = 2. Appending at the end is the only change that leaves existing
	/// values intact.
	/// </summary>
	public enum SE : int {
		NON = 0,
		WINDOW01, 		//!< ウィンドウ
		WINDOW02, 		//!< ウィンドウ
		ENTER01, 		//!< 決定
		ENTER02, 		//!< 決定
		CANCEL01, 		//!< キャンセル
		PAUSE01, 		//!< ポーズ
		MENU01,			//!< メニュー操作
		SELECT01,		//!< 選択
		SELECT02,		//!< 選択
		ERROR01,		//!< エラー
		SUCCESS01,		//!< 成功
		SUCCESS02,		//!< 成功
		WINDOWOUT01,	//!< ウィンドウ消し
		TITLEENTER01,	//!< タイトル開始
		MENU_GIMMICK01, 	//!< メニュー操作キメ
		PLANET01,		//!< 惑星突入
		WARP01,			//!< ワープ
		BOOST01,		//!< ブーストボタン
		BOSS_PLANET01,	//!< ボス惑星突入
		STEP01,			//!< 走り
		JUMP01,			//!< ジャンプ
		LAND01,			//!< 着地
		FALL01,			//!< Bダッシュ
		FALL02,			//!< Bダッシュ着地
		FALL03,			//!< 落下
		DODGE01,		//!< 回避
		DODGE02,		//!< 回避Max
		SWING01,		//!< 武器通常1段目振り1
		SWING02,		//!< 武器通常1段目振り2
		SWING03,		//!< 武器1段目振り3
		SWING04,		//!< 武器通常2段目振り1
		SWING05,		//!< 武器通常2段目振り2
		SWING06,		//!< 武器通常3段目振り
		SWING07,		//!< 武器ハンマー通常1段目1
		SWING08,		//!< 武器ハンマー通常1段目2
		SWING09,		//!< 武器ハンマー通常2段目1
		SWING10,		//!< 武器ハンマー通常2段目2
		SWING11,		//!< 武器ハンマー通常3段目
		SWING12,		//!< 武器重い武器Aガード1
		SWING13,		//!< 武器重い武器Aガード2
		SWING14,		//!< 武器重い武器Aガード3
		SWING15,		//!< 武器重い武器A通常1振り1
		SWING16,		//!< 武器重い武器A通常1振り2
		SWING17,		//!< 武器重い武器A通常2
		SWING18,		//!< 武器重い武器A通常3
		MISSILE01_L,	//!< 武器　ミサイルランチャー系	スキルチャージ中
		GATLING01,	//!< 武器　ガトリング系			スキルチャージ中
		RAILGUN01,	//!< 武器　レールガン系			スキルチャージ中
		CANNON01,	//!< 武器　キヤノン系				スキルチャージ中
		LASER01_L,	//!< 武器　レーザー系				スキルチャージ中
		MISSILE01,	//!< 武器　ミサイルランチャー系	スキル発動時
		LAUNCH01,	//!< 武器　ランチャー系			スキル発動時
		FLAMETHROWER01_L,	//!< 武器　火炎放射器系	スキルチャージ中
		MICROWAVE01_L,	//!< 武器　電子レンジ系		スキルチャージ中
		BUBBLE01,	//!< 武器　シャボンランチャー系	スキルチャージ中
		BUBBLE02,	//!< 武器　シャボンランチャー系	スキル発動時
		RADIATION01,	//!< 武器　レーダーステルス系	スキルチャージ中
		RADIATION02,	//!< 武器　レーダーステルス系	スキル発動時
		ATTACK01,		//!< 生産	ドリル振り1
		ATTACK02,		//!< 生産	ドリル振り2
		ATTACK03,		//!< 生産	ドリル借り
		DEFENSE01,		//!< 生産	はかり傾け
		DAMAGE01,		//!< プレイヤーダメージ(隕石)		
		DAMAGE02,		//!< プレイヤーダメージ(ミサイル)		
		DAMAGE03,		//!< プレイヤーダメージ(レールガン)	
		DAMAGE04,		//!< プレイヤーダメージ(ガトリング)	
		DAMAGE05,		//!< プレイヤーダメージ(キヤノン1)		
		DAMAGE06,		//!< プレイヤーダメージ(キヤノン2)		
		DAMAGE07,		//!< プレイヤーダメージ(レーザー)		
		DAMAGE08,		//!< プレイヤーダメージ(火炎放射器)	
		DAMAGE09,		//!< プレイヤーダメージ(電子レンジ)	
		DAMAGE10,		//!< プレイヤーダメージ(石化ビーム)	
		DAMAGE11,		//!< プレイヤーダメージ(忍法縄抜け)	
		SKILL01,		//!< 共通	チャージ
		SKILL02,		//!< 共通	スキル発動
		CHARGE01,		//!< プレイヤー	スキルの音
		EXPLOSION,		//!< 共通	自エネミー爆発音
		GET01,			//!< 共通	アイテム取得初回
		GET02,			//!< 共通	廃棄
		DEAD01,			//!< プレイヤー死亡
		COLLAPSE01,		//!< プレイヤーあぼーん
		ALERT01,		//!< 敵接近警告音
		COUNT01,		//!< タイムアタックのカウントダウン
		GAUGE01,		//!< ボス専用スキルゲージ貯まる音
		GAUGE02,		//!< ボス専用スキルゲージ使った時の音
		FAINT01,		//!< ウルチ過負荷スタン
		ITEM01,			//!< アイテム回収	
		DROP01,			//!< ドロップ
		DROP02,			//!< ドロップ
		GEYSER01,		//!< 吹き出し
		GEYSER02,		//!< 空中を舞う
		ELECTRICITY01,	//!< レアエネミー出現
		ELECTRICITY02,	//!< レアエネミー死亡	
		BREAK01,		//!< ツルハシ振り	
		BREAK02,		//!< ハンマー振り
		BREAK03,		//!< ボム設置
		BREAK04,		//!< ボム設置（投げながら）
		BREAK05,		//!< 岩破壊
		BREAK06,		//!< 岩粉砕
		BREAK07,		//!< 鉱石取得
		/// <summary>
		/// TROUBLE02 comes before TROUBLE01, and each keeps the value its position gives it.
		/// Sorting them by name would swap their numbers.
		/// </summary>
		TROUBLE02,		//!< トラブル師弟
		TROUBLE01,		//!< トラブル玉座		
		SUPPLY01,		//!< 食卓に皿が設置される音
		SIT01,			//!< 椅子がつく音
		STAND01,		//!< 椅子から立ち上がる音
		FLY01,			//!< 頭に乗る
		MONEY01,		//!< 拍手と硬貨
		EMOTION01,		//!< テレビ（急→緊迫）
		EMOTION02,		//!< ラジオ（低音）
		EMOTION03,		//!< 効果なし音（沈黙、静か）	
		PANIC01,		//!< 慌てる	発言パチェ
		LEVELUP,		//!< レベルアップ
		BOSS01,			//!< ボス出現音
		DOWN01,			//!< ボスダウン
		START01,		//!< ボス共通開始音
		DODGE_BUTTON01,	//!< 回避ボタン通常
		ALERT02,		//!< ボスの範囲攻撃のときにピピピピって鳴るやつ
		GAMEOVER01,		//!< ゲームオーバー
		CONTINUE01,		//!< 続けるかYESNO画面
		CHALLENGE01,	//!< 挑戦するかYESNO画面
		CHALLENGE02,	//!< 撤退するかYESNO画面
		PANEL01,		//!< 武器カスタマイズ（パワーアップ・カスタムなどボタン押したとき）
		POWERUP01,		//!< 武器カスタマイズ（パワーアップスキル中）
		MAX01,			//!< 武器カスタマイズ（MAXなし）
		PANEL02,		//!< 武器カスタマイズ（スキルなしで進化するとき用のpanel）
		POWERUP02,		//!< 武器カスタマイズ（パワーアップ・進化スキルが必要）
		POWERUP_MAX02,	//!< 武器カスタマイズ（進化のMAX処理、可否問わず）
		BUY01,			//!< 武器カスタマイズ（スキル使用が完了したとき）
		TRANSFORM01,	//!< 武器カスタマイズ（進化したとき）
		PARTS01,		//!< プライベートファクトリー開始音
		PARTS02,		//!< プライベートファクトリーパーツ完成音
		BONUS01,		//!< コレクション達成音
		/// <summary>
		/// APPEAR02 precedes APPEAR01 for the same reason; the order, not the suffix, fixes each
		/// value.
		/// </summary>
		APPEAR02,		//!< 大型ネスト出現
		APPEAR01,		//!< 通常ネスト出現
		DANGER01,		//!< ワーニング（隕石注意）
		ACHIEVEMENT01,	//!< 功績達成
		COUNT02,		//!< 経験値がデータベースに反映され、総量に反映される際の加算
		YATAI_DAMAGE01,	//!< 屋台ダメージ小
		YATAI_DAMAGE02,	//!< 屋台ダメージ大
		CRITICAL01,		//!< クリティカルヒット
		WEAK01,			//!< 弱点ヒット
		REGIST01,		//!< 耐性ヒット
		HANDROLLED01,	//!< 敵共通（むぎゅ）
		JUMP_SUSHI01,	//!< 敵：ヤンキー寿司
		ENEMY_DEAD04,	//!< 敵：錬金達人
		GOTO_YATAI01,	//!< 敵：錬金達人
		ANGRY01,		//!< 敵：三角レイダー
		GOTO_HEVEN01,	//!< 敵：営業天使
		NEST_ATTACK01,	//!< 敵：はんしょくレイダー
		NEST_DESTROY01,	//!< 敵：ネスト破壊
		POP01,			//!< 敵：ネスト湧き出し
		BIGNEST_ATTACK01,//!< 敵：おうということ
		BIGNEST_DESTROY01,//!< 敵：巨大ネスト破壊
		POP02,			//!< 敵：巨大ネスト湧出
		POP03,			//!< 野生エネミー湧出
		CARE01,			//!< 収集・たべるよりちょっと根性を使う
		CARE02,			//!< 収集、屋台にお届けしよう
		STEP02,			//!< 足音1
		STEP03,			//!< 足音2
		STEP04,			//!< 足音3
		STEP05,			//!< 足音4
		BLOW01,			//!< 足音・走行・地面（砂）
		BLOW02,			//!< 足音・走行・地面（アスファルト）
		BLOW03,			//!< 足音・歩行・地面（砂）
		BLOW04,			//!< 足音・歩行・地面（アスファルト）
		BLOW05,			//!< 足音・歩行・地面（草地）
		BLOW06,			//!< 足音・歩行・地面（森林）
		BLOW07,			//!< 足音・水中
		FALL04,			//!< 落下０４
		FALL05,			//!< 落下０５
		ENEMY_VOICE01,	//!< 敵の鳴き声・小１
		ENEMY_VOICE02,	//!< 敵の鳴き声・小２
		ENEMY_VOICE03,	//!< 敵の鳴き声・中１
		ENEMY_VOICE04,	//!< 敵の鳴き声・中２
		ENEMY_VOICE05,	//!< 敵の鳴き声・大１
		ENEMY_VOICE06,	//!< 敵の鳴き声・大２
		ENEMY_VOICE07,	//!< 敵の鳴き声・ボス共通弱点ヒット
		ENEMY_VOICE08,	//!< 敵の鳴き声・ボス共通怯み
		SONIC01,		//!< 効果音・SONICBLASTER
		SONIC02,		//!< 効果音・SONICBLASTERR（乱れ打つ）
		COMIC_JUMP01,	//!< プレイヤーが敵に攻撃するとき
		COMIC_JUMP02,	//!< ジャンプ中工具を当てたとき
		BOSS_STEP01,	//!< ボス歩行
		BOSS_JUMP01,	//!< ボスジャンプ
		BOSS_FALL01,	//!< ボス着地
		BOSS_DEAD01,	//!< ボス死亡
		ENEMY_DEAD01,	//!< 敵死亡１
		ENEMY_DEAD02,	//!< 敵死亡２
		ENEMY_DEAD03,	//!< 敵死亡３
		SPRING01,   	//!< 跳ねる
		MAGIC01,		//!< スキル回復（アイテムにも）
		INSPIRATION01,	//!< スキル回復（スキルにも）
		PL_SKILL01,		//!< プライベートファクトリー新商品追加
		PL_SKILL02,		//!< プライベートファクトリー商品完成
		PL_SKILL03,		//!< プライベートファクトリー商品広告
		PL_SKILL04,		//!< 屋台建設
		PL_SKILL05,		//!< 屋台設置
		PL_SKILL06,		//!< 屋台施設強化
		PL_SKILL07,		//!< 屋台施設強化可能
		PL_SKILL08,		//!< 屋台施設強化完了
		PL_SKILL09,		//!< 屋台設置
		PL_SKILL10,		//!< 屋台施設強化中
		PL_SKILL11,		//!< 屋台施設強化可能
		PL_SKILL12,		//!< 屋台施設強化
		PL_SKILL13,		//!< 屋台施設設定
		PL_SKILL14,		//!< 屋台施設設定完了
		PL_SKILL15,		//!< 屋台名前変更
		PL_SKILL16,		//!< 屋台名前変更完了
		/// <summary>
		/// The boss damage, appear and dead groups each run 01 to 05 in the same boss order. An
		/// entry added to one group alone breaks that parallel layout.
		/// </summary>
		EN_BOSS_DAMAGE_01,	//!< メカバッ限狸
		EN_BOSS_DAMAGE_02,	//!< ソニックブラスター
		EN_BOSS_DAMAGE_03,	//!< チェリーウバ
		EN_BOSS_DAMAGE_04,	//!< オレンジシドン
		EN_BOSS_DAMAGE_05,	//!< 三寸レイダー
		EN_BOSS_APPEAR_01,	//!< メカバッ限狸
		EN_BOSS_APPEAR_02,	//!< ソニックブラスター
		EN_BOSS_APPEAR_03,	//!< チェリーウバ
		EN_BOSS_APPEAR_04,	//!< オレンジシドン
		EN_BOSS_APPEAR_05,	//!< 三寸レイダー
		EN_BOSS_DEAD_01,	//!< メカバッ限狸
		EN_BOSS_DEAD_02,	//!< ソニックブラスター
		EN_BOSS_DEAD_03,	//!< チェリーウバ
		EN_BOSS_DEAD_04,	//!< オレンジシドン
		EN_BOSS_DEAD_05,	//!< 三寸レイダー
		SUB_WINDOW08,		//!< ブーストボタン（オフ）
		SUB_WINDOW09,		//!< ブーストボタン（オン）
		station_kick,		//!< 屋台キック
	}
}
