// A plain stand-in for the game server (the game's Kii server code), which is not rebuilt. Each
// endpoint the game calls answers from its request and the local store, in the reply shape that
// the game's Recv_* class reads; codes 1000-1999 are success. It reads the tables the client
// ships (Resources/shop/*, loginbonus/login_bonus_db, Chara/Data/chara_param_db): the lotteries and
// the item shop take their prices from the held points (free ones first, then bought ones; 2301 when
// both are short) or the game money, the character lottery draws a player character, and a new
// day's login bonus puts that day's gift in the present box. A store purchase is never verified, so
// nothing is paid. The lotteries draw unseeded; only a test's own call (TestSetSeed) seeds them.
// Its own data: paid_point_present.json beside this file (embedded) gives the paid points of each
// paid-point present ID; the store keeps app-scope objects: gs_app_user_tbl/<Kii user ID> holds
// appUserId (nine digits, from 100000001), paidPoint, paidPointFree, paymentTotal, loginDays and
// lastLoginDay (a test may put paid points there); gs_information_tbl/<id> holds a notice (order,
// startTimestamp, title, content) that get_information lists; while gs_maintenance_tbl holds any
// object, get_service_status answers 3100 (service unavailable).
using System;
using System.Collections.Generic;
using System.IO;
using JsonOrg;
using LitJson;

namespace KiiCorp.Cloud.Storage
{
	internal static class GameServer
	{
		const int SUCCESS = 1000;
		const int LOTTERY_LEVEL_CAP_RELEASE = 1100, LOTTERY_COMPLETE = 1102;
		const int LOGINBONUS_ALREADY_RECEIVED = 1200;
		const int INVALID_PURCHASE = 10;
		const int AP_BAD_REQUEST = 2002;
		const int AP_PAID_POINT_NOT_ENOUGH = 2301;
		const int AP_PRESENT_ALREADY_OPENED = 2302;
		const int SERVICE_UNAVAILABLE = 3100;
		const int KII_OBJ_VERSION_ERROR = 5004;
		const int NO_GAMEMONEY = 9001;		// the one code the client's texts read as too little game money

		const int OP_CREATE = 0, OP_DELETE = 1, OP_UPDATE = 2, OP_PAIDPOINT = 3;
		const int GIFT_PAID_POINT_FREE = 3, GIFT_PAID_POINT = 5;
		const int DELETE_REASON_USER_OPEN = 1, SEND_REASON_LOGIN_BONUS = 10;
		const int APP_USER_ID_MIN = 100000000;
		const int LEVEL_MAX = 50, FINAL_LEVEL_MAX = 100, LEVEL_CAP_RELEASE = 5;	// as LimitDefine
		const int EQUIP_SKILL_ITEM_TABLE_MAX = 10, EQUIP_SKILL_ITEM_SET_MAX = 5, EQUIP_WEAPON_BALL_SET_MAX = 5;

		const string BN_APP_USER = "gs_app_user_tbl";
		const string BN_INFORMATION = "gs_information_tbl";
		const string BN_MAINTENANCE = "gs_maintenance_tbl";
		const string BN_CHARACTER = "us_character_tbl", OI_PREFIX_CHARACTER = "ch_";
		const string BN_PRESENTBOX = "us_user_presentbox_tbl";
		const string BN_SKILL_ITEM = "us_skill_item_tbl";
		const string BN_USER_BASIC = "us_user_basic_tbl", OI_USER_BASIC = "user_basic", DISP_NAME_PREFIX = "NAME_";

		static Random s_Random = new Random();

		/// <summary>The reply (JSON text) of an endpoint, or null for one the game never calls.</summary>
		internal static string Execute(string entry, JsonObject args, string kiiUserId)
		{
			JsonData req = args.m_Data;
			string scope = "users/" + kiiUserId;
			switch (entry)
			{
			case "get_app_user_id":
				return Reply(SUCCESS).Put("appUserId", (int)AppUser(kiiUserId)["appUserId"]).ToString();
			case "create_app_user":
				AppUser(kiiUserId);
				KeepUserName(kiiUserId, scope);
				return Reply(SUCCESS).ToString();
			case "get_app_user":
				return Points(Reply(SUCCESS), AppUser(kiiUserId)).ToString();
			case "get_service_status":
				return Reply(KiiStore.List(string.Empty, BN_MAINTENANCE).Count > 0 ? SERVICE_UNAVAILABLE : SUCCESS)
					.Put("ts", DateTimeOffset.UtcNow.ToUnixTimeSeconds()).ToString();
			case "recv_login_bonus":
				return LoginBonus(kiiUserId, scope).ToString();
			case "open_present":
				return OpenPresent(kiiUserId, scope, Str(req, "presentObjectId")).ToString();
			case "get_information":
				return Information().ToString();
			case "request_operation":
				return RequestOperation(kiiUserId, scope, req).ToString();
			case "buy_lottery_skill":
				return LotterySkillItem(kiiUserId, scope, Row("shop/lottery_skill", Num(req, "lotteryId"))).ToString();
			case "buy_lottery_chara":
				return LotteryChara(kiiUserId, scope, Row("shop/lottery_character", Num(req, "lotteryId"))).ToString();
			case "buy_paid_item":
				return PaidItem(kiiUserId, scope, Row("shop/ingame_shop", Num(req, "id"))).ToString();
			case "buy_box":
				return Points(Reply(AP_PAID_POINT_NOT_ENOUGH), AppUser(kiiUserId)).ToString();
			case "purchase_paid_point_google_play":
				return Points(Reply(INVALID_PURCHASE), AppUser(kiiUserId)).ToString();
			case "delete_operation":
			case "set_user_public":
			case "recv_all_present":
			case "save_log":
			case "purchase_paid_point_begin":
			case "purchase_paid_point_cancel":
				return Reply(SUCCESS).ToString();
			}
			return null;
		}

		/// <summary>Test only: the lotteries draw from this seed from now on.</summary>
		internal static void TestSetSeed(int seed) { s_Random = new Random(seed); }

		static JsonObject Reply(int code)
		{
			return new JsonObject().Put("code", code).Put("refreshList", new JsonArray()).Put("errMessage", string.Empty);
		}

		static JsonObject Points(JsonObject reply, JsonData appUser)
		{
			return reply.Put("paidPoint", appUser["paidPoint"]).Put("paidPointFree", appUser["paidPointFree"])
				.Put("paymentTotal", appUser["paymentTotal"].ToString());
		}

		static JsonObject Refresh(JsonObject reply, int opType, string bucket, string objId)
		{
			reply.GetJsonArray("refreshList").Put(new JsonObject().Put("opType", opType).Put("bucket", bucket).Put("objId", objId));
			return reply;
		}

		static long Num(JsonData d) { return JsonValues.AsLong(JsonValues.ToValue(d), 0); }
		static string Str(JsonData d, string key) { return d.ContainsKey(key) && d[key] != null && d[key].IsString ? (string)d[key] : string.Empty; }
		static long Num(JsonData d, string key) { return d.ContainsKey(key) && d[key] != null ? JsonValues.AsLong(JsonValues.ToValue(d[key]), 0) : 0; }

		static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		/// <summary>The app user of the Kii user, made with the next free (nine-digit) app user ID on first use.</summary>
		static JsonData AppUser(string kiiUserId)
		{
			JsonData user = KiiStore.Read(KiiStore.ObjectPath(string.Empty, BN_APP_USER, kiiUserId));
			if (user != null) return user;
			int id = APP_USER_ID_MIN;
			foreach (KiiObject o in KiiStore.List(string.Empty, BN_APP_USER)) id = Math.Max(id, o.GetInt("appUserId", 0));
			user = new JsonObject().Put("appUserId", id + 1).Put("paidPoint", 0).Put("paidPointFree", 0).Put("paymentTotal", 0)
				.Put("loginDays", 0).Put("lastLoginDay", 0).m_Data;
			return SaveAppUser(kiiUserId, user);
		}

		static JsonData SaveAppUser(string kiiUserId, JsonData user) { return KiiStore.Save(string.Empty, BN_APP_USER, kiiUserId, user); }

		/// <summary>
		/// One more login day on the first call of a new day (Japan time, as the client counts days),
		/// and the gift of that login day from the month's row of the login bonus table (the row's
		/// last gift past its days, as LoginBonusDB reads it) put in the present box.
		/// </summary>
		static JsonObject LoginBonus(string kiiUserId, string scope)
		{
			JsonData user = AppUser(kiiUserId);
			long today = (Now() + 9 * 3600) / 86400;
			if (Num(user, "lastLoginDay") == today) return Reply(LOGINBONUS_ALREADY_RECEIVED).Put("loginDays", user["loginDays"]);
			user["loginDays"] = new JsonData((int)Num(user, "loginDays") + 1);
			user["lastLoginDay"] = new JsonData(today);
			SaveAppUser(kiiUserId, user);
			JsonObject reply = Reply(SUCCESS).Put("loginDays", user["loginDays"]);
			DateTime date = DateTime.UtcNow.AddHours(9);
			foreach (JsonData row in Table("loginbonus/login_bonus_db"))
			{
				if (Num(row, "Year") != date.Year || Num(row, "Month") != date.Month) continue;
				int day = row["Day"].Count - 1;
				for (int i = day; i >= 0; i--) if (Num(row["Day"][i]) == Num(user, "loginDays")) day = i;
				string id = "login_bonus_" + today;
				KiiStore.Save(scope, BN_PRESENTBOX, id, new JsonObject().Put("message", string.Empty).Put("presentType", row["RwdTyp"][day])
					.Put("presentParams", new JsonArray().Put(row["AddNum"][day])).Put("sendKiiUserID", string.Empty).Put("sendReason", SEND_REASON_LOGIN_BONUS)
					.Put("sendDate", Now()).Put("openLimit", true).Put("deleteDate", 0).Put("deleteReason", 0).m_Data);
				return Refresh(reply, OP_CREATE, BN_PRESENTBOX, id);
			}
			return reply;
		}

		/// <summary>
		/// The name typed at registration reaches the server only in the Kii display name
		/// ("NAME_" + name), which the client replaces by the app user ID right after this call:
		/// the name is kept in user_basic.userName, as a new version that the log-in's flush hands back.
		/// </summary>
		static void KeepUserName(string kiiUserId, string scope)
		{
			JsonData account = KiiStore.Read(KiiStore.UserPath(kiiUserId));
			string name = account != null ? Str(account, "displayName") : string.Empty;
			if (!name.StartsWith(DISP_NAME_PREFIX)) return;
			JsonData basic = KiiStore.Read(KiiStore.ObjectPath(scope, BN_USER_BASIC, OI_USER_BASIC)) ?? JsonValues.NewObject();
			basic["userName"] = new JsonData(name.Substring(DISP_NAME_PREFIX.Length));
			KiiStore.Save(scope, BN_USER_BASIC, OI_USER_BASIC, basic);
		}

		/// <summary>The notices the store holds, in the shape of InfomationUsrd.</summary>
		static JsonObject Information()
		{
			JsonArray list = new JsonArray();
			foreach (KiiObject o in KiiStore.List(string.Empty, BN_INFORMATION))
				list.Put(new JsonObject().Put("order", o.GetInt("order", 0)).Put("startTimestamp", o.GetLong("startTimestamp", 0))
					.Put("title", o.GetString("title", string.Empty)).Put("content", o.GetString("content", string.Empty)));
			return Reply(SUCCESS).Put("infoList", list);
		}

		/// <summary>Moves a paid-point present's points to the user and marks the present opened.</summary>
		static JsonObject OpenPresent(string kiiUserId, string scope, string presentId)
		{
			JsonData user = AppUser(kiiUserId);
			JsonData present = presentId.Length > 0 ? KiiStore.Read(KiiStore.ObjectPath(scope, BN_PRESENTBOX, presentId)) : null;
			if (present == null) return Points(Reply(AP_BAD_REQUEST), user);
			if (Num(present, "deleteDate") != 0) return Points(Reply(AP_PRESENT_ALREADY_OPENED), user);
			long type = Num(present, "presentType");
			string field = type == GIFT_PAID_POINT ? "paidPoint" : type == GIFT_PAID_POINT_FREE ? "paidPointFree" : null;
			if (field == null) return Points(Reply(AP_BAD_REQUEST), user);
			JsonData args = present.ContainsKey("presentParams") ? present["presentParams"] : null;
			long amount = args != null && args.IsArray && args.Count > 0 ? JsonValues.AsLong(JsonValues.ToValue(args[0]), 0) : 0;
			user[field] = new JsonData((int)(Num(user, field) + amount));
			SaveAppUser(kiiUserId, user);
			present["deleteDate"] = new JsonData(Now());
			present["deleteReason"] = new JsonData(DELETE_REASON_USER_OPEN);
			KiiStore.Save(scope, BN_PRESENTBOX, presentId, present);
			return Refresh(Points(Reply(SUCCESS), user), OP_UPDATE, BN_PRESENTBOX, presentId);
		}

		/// <summary>
		/// Applies the operations of opList to the user's buckets: create, update (an absent object
		/// is made), delete, and paid point (a present of the points that
		/// paid_point_present.json gives the ID; none for an ID it lacks). An update or
		/// delete of an object whose stored version differs from objVer fails the whole list.
		/// The log-in's flush hands back user_basic, which create_app_user writes outside an operation.
		/// </summary>
		static JsonObject RequestOperation(string kiiUserId, string scope, JsonData req)
		{
			JsonData ops = req.ContainsKey("opList") && req["opList"] != null && req["opList"].IsArray ? req["opList"] : JsonValues.NewArray();
			for (int i = 0; i < ops.Count; i++)
			{
				JsonData op = ops[i];
				long type = Num(op, "opType");
				if (type != OP_UPDATE && type != OP_DELETE) continue;
				JsonData stored = KiiStore.Read(KiiStore.ObjectPath(scope, Str(op, "bucket"), Str(op, "objId")));
				if (stored != null && Num(stored, "_version") != Num(op, "objVer"))
					return Reply(KII_OBJ_VERSION_ERROR).Put("errMessage", "version of " + Str(op, "bucket") + "/" + Str(op, "objId") + " is " + Num(stored, "_version"));
			}

			JsonObject reply = Reply(SUCCESS).Put("offset", 0).Put("opId", Str(req, "opId"));
			if (Str(req, "opName") == "flush" && KiiStore.Read(KiiStore.ObjectPath(scope, BN_USER_BASIC, OI_USER_BASIC)) != null)
				Refresh(reply, OP_UPDATE, BN_USER_BASIC, OI_USER_BASIC);
			for (int i = 0; i < ops.Count; i++)
			{
				JsonData op = ops[i];
				int type = (int)Num(op, "opType");
				JsonData requests = op.ContainsKey("requests") && op["requests"] != null && op["requests"].IsObject ? op["requests"] : JsonValues.NewObject();
				string bucket = Str(op, "bucket"), objId = Str(op, "objId");
				switch (type)
				{
				case OP_CREATE:
				case OP_UPDATE:
					{
						JsonData fields = type == OP_UPDATE ? KiiStore.Read(KiiStore.ObjectPath(scope, bucket, objId)) ?? JsonValues.NewObject() : JsonValues.NewObject();
						foreach (string key in requests.Keys) fields[key] = requests[key];
						KiiStore.Save(scope, bucket, objId, fields);
						Refresh(reply, type, bucket, objId);
					}
					break;
				case OP_DELETE:
					KiiStore.Delete(KiiStore.ObjectPath(scope, bucket, objId));
					Refresh(reply, type, bucket, objId);
					break;
				case OP_PAIDPOINT:
					{
						long presentMstId = Num(requests, "paidPointPresentID");
						int points = PresentPoints(presentMstId);
						if (points == 0) break;
						string id = "paid_point_" + presentMstId + "_" + Guid.NewGuid().ToString("N");
						JsonData present = new JsonObject().Put("message", string.Empty).Put("presentType", GIFT_PAID_POINT_FREE)
							.Put("presentParams", new int[] { points }).Put("sendKiiUserID", string.Empty)
							.Put("sendReason", 0).Put("sendDate", Now()).Put("openLimit", false).Put("deleteDate", 0)
							.Put("deleteReason", 0).Put("paidPointPresentID", (int)Num(requests, "paidPointPresentID")).m_Data;
						KiiStore.Save(scope, BN_PRESENTBOX, id, present);
						Refresh(reply, OP_CREATE, BN_PRESENTBOX, id);
					}
					break;
				}
			}
			return reply;
		}

		/// <summary>The paid points that paid_point_present.json gives a paid-point present ID, or 0.</summary>
		static int PresentPoints(long presentMstId)
		{
			using (Stream stream = typeof(GameServer).Assembly.GetManifestResourceStream("paid_point_present.json"))
			using (StreamReader reader = new StreamReader(stream))
			{
				foreach (JsonData row in JsonMapper.ToObject(reader.ReadToEnd())["data"])
					foreach (JsonData id in row["ID"])
						if (Num(id) == presentMstId) return (int)Num(row, "paidPoint");
			}
			return 0;
		}

		/// <summary>The rows of a table the client ships (Resources/&lt;path&gt;), none when it has no file.</summary>
		static IEnumerable<JsonData> Table(string path)
		{
			UnityEngine.TextAsset table = UnityEngine.Resources.Load(path, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
			if (table == null) yield break;
			foreach (JsonData row in JsonMapper.ToObject(table.text)["data"]) yield return row;
		}

		/// <summary>The row of that ID of a table the client ships, or null.</summary>
		static JsonData Row(string path, long id)
		{
			foreach (JsonData row in Table(path)) if (Num(row, "ID") == id) return row;
			return null;
		}

		/// <summary>
		/// Takes a paid-point price from the app user, the free points first and then the bought
		/// ones; false, taking nothing, when the two together are short.
		/// </summary>
		static bool SpendPoints(string kiiUserId, JsonData user, long price)
		{
			long free = Num(user, "paidPointFree"), paid = Num(user, "paidPoint");
			if (free + paid < price) return false;
			long fromFree = Math.Min(free, price);
			user["paidPointFree"] = new JsonData((int)(free - fromFree));
			user["paidPoint"] = new JsonData((int)(paid - (price - fromFree)));
			SaveAppUser(kiiUserId, user);
			return true;
		}

		/// <summary>
		/// Draws a skill item: rarity 1-5 (50/20/15/10/5 %), attack and defense sharing 3 points per
		/// rarity. The price of the lottery row is taken from the paid points for type 1, else from
		/// user_basic's gameMoney, whose new version is then listed in refreshList for the client
		/// to re-read; refused when short.
		/// </summary>
		static JsonObject LotterySkillItem(string kiiUserId, string scope, JsonData row)
		{
			JsonData user = AppUser(kiiUserId);
			long price = row != null ? Num(row, "Price") : 0;
			JsonObject reply = Reply(SUCCESS);
			if (row != null && Num(row, "type") == 1)
			{
				if (!SpendPoints(kiiUserId, user, price)) return Points(Reply(AP_PAID_POINT_NOT_ENOUGH), user);
			}
			else
			{
				JsonData basic = KiiStore.Read(KiiStore.ObjectPath(scope, BN_USER_BASIC, OI_USER_BASIC)) ?? JsonValues.NewObject();
				if (Num(basic, "gameMoney") < price) return Reply(NO_GAMEMONEY);
				basic["gameMoney"] = new JsonData((int)(Num(basic, "gameMoney") - price));
				KiiStore.Save(scope, BN_USER_BASIC, OI_USER_BASIC, basic);
				Refresh(reply, OP_UPDATE, BN_USER_BASIC, OI_USER_BASIC);
			}
			int roll = s_Random.Next(100);
			int rare = roll < 50 ? 1 : roll < 70 ? 2 : roll < 85 ? 3 : roll < 95 ? 4 : 5;
			int total = rare * 3;
			int attack = s_Random.Next(total);
			string id = "si_" + Guid.NewGuid().ToString("N");
			JsonData item = new JsonObject().Put("rare", rare).Put("attack", attack).Put("defense", total - attack)
				.Put("life", 0).Put("skill", 0).Put("critical", 0).Put("icon", 0).Put("mixCount", 0).Put("charaID", string.Empty).m_Data;
			KiiStore.Save(scope, BN_SKILL_ITEM, id, item);
			return Refresh(Points(reply, user), OP_CREATE, BN_SKILL_ITEM, id).Put("objId", id);
		}

		/// <summary>
		/// Draws, for the character lottery row's price in paid points, one of the player characters
		/// (chara_param_db rows with a player ID and type 0) whose level cap is not yet final. One the
		/// player lacks is made (ch_&lt;ID&gt;, level 1, cap LEVEL_MAX); an owned one has its cap raised
		/// by LEVEL_CAP_RELEASE (code 1100, or 1102 when every cap is then final).
		/// </summary>
		static JsonObject LotteryChara(string kiiUserId, string scope, JsonData row)
		{
			JsonData user = AppUser(kiiUserId);
			List<long> pool = new List<long>();
			foreach (JsonData param in Table("Chara/Data/chara_param_db"))
			{
				if (Num(param, "PlID") == 0 || Num(param, "Type") != 0) continue;
				JsonData owned = KiiStore.Read(KiiStore.ObjectPath(scope, BN_CHARACTER, OI_PREFIX_CHARACTER + Num(param, "ID")));
				if (owned == null || Num(owned, "levelCap") < FINAL_LEVEL_MAX) pool.Add(Num(param, "ID"));
			}
			if (row == null || pool.Count == 0) return Points(Reply(AP_BAD_REQUEST), user);
			if (!SpendPoints(kiiUserId, user, Num(row, "Price"))) return Points(Reply(AP_PAID_POINT_NOT_ENOUGH), user);
			long charaId = pool[s_Random.Next(pool.Count)];
			string id = OI_PREFIX_CHARACTER + charaId;
			JsonData chara = KiiStore.Read(KiiStore.ObjectPath(scope, BN_CHARACTER, id));
			int code = SUCCESS;
			if (chara == null)
			{
				string[][] skillItems = new string[EQUIP_SKILL_ITEM_TABLE_MAX][];
				for (int i = 0; i < skillItems.Length; i++) skillItems[i] = new string[EQUIP_SKILL_ITEM_SET_MAX];
				foreach (string[] set in skillItems) Array.Fill(set, string.Empty);
				string[] balls = new string[EQUIP_WEAPON_BALL_SET_MAX];
				Array.Fill(balls, string.Empty);
				chara = new JsonObject().Put("characterID", charaId).Put("level", 1).Put("exp", 0).Put("levelCap", LEVEL_MAX)
					.Put("equipSkillItemIDs", skillItems).Put("equipWeaponBallIDs", balls).m_Data;
			}
			else
			{
				chara["levelCap"] = new JsonData((int)Math.Min(Num(chara, "levelCap") + LEVEL_CAP_RELEASE, FINAL_LEVEL_MAX));
				code = pool.Count == 1 && Num(chara, "levelCap") == FINAL_LEVEL_MAX ? LOTTERY_COMPLETE : LOTTERY_LEVEL_CAP_RELEASE;
			}
			KiiStore.Save(scope, BN_CHARACTER, id, chara);
			return Refresh(Points(Reply(code), user), code == SUCCESS ? OP_CREATE : OP_UPDATE, BN_CHARACTER, id)
				.Put("levelCap", chara["levelCap"]).Put("objId", id);
		}

		/// <summary>
		/// Sells a row of the item shop for its price in paid points: a boost row (ItemType 0) adds
		/// AddNum to user_basic's boostItemCount[EffectType], a money row (ItemType 1) to its gameMoney.
		/// </summary>
		static JsonObject PaidItem(string kiiUserId, string scope, JsonData row)
		{
			JsonData user = AppUser(kiiUserId);
			if (row == null) return Points(Reply(AP_BAD_REQUEST), user);
			if (!SpendPoints(kiiUserId, user, Num(row, "Price"))) return Points(Reply(AP_PAID_POINT_NOT_ENOUGH), user);
			JsonData basic = KiiStore.Read(KiiStore.ObjectPath(scope, BN_USER_BASIC, OI_USER_BASIC)) ?? JsonValues.NewObject();
			if (Num(row, "ItemType") == 0)
			{
				JsonData boost = basic.ContainsKey("boostItemCount") && basic["boostItemCount"] != null && basic["boostItemCount"].IsArray ? basic["boostItemCount"] : JsonValues.NewArray();
				int effect = (int)Num(row, "EffectType");
				while (boost.Count <= effect) boost.Add(0);
				boost[effect] = new JsonData((int)(Num(boost[effect]) + Num(row, "AddNum")));
				basic["boostItemCount"] = boost;
			}
			else
			{
				basic["gameMoney"] = new JsonData((int)(Num(basic, "gameMoney") + Num(row, "AddNum")));
			}
			KiiStore.Save(scope, BN_USER_BASIC, OI_USER_BASIC, basic);
			return Refresh(Points(Reply(SUCCESS), user), OP_UPDATE, BN_USER_BASIC, OI_USER_BASIC);
		}
	}
}
