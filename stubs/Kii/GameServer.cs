// A plain stand-in for the game server (the game's Kii server code), which is not rebuilt. Each
// endpoint the game calls answers from its request and the local store, in the reply shape that
// the game's Recv_* class reads; codes 1000-1999 are success. The stand-in has no master data
// but the shop's lottery table, whose game-money prices it charges; a paid-point spend is never
// covered and answers 2301 (not enough paid points), and a store purchase is never verified, so
// nothing is paid.
// Its own data is kept in the store as app-scope objects: gs_app_user_tbl/<Kii user ID> holds
// appUserId, paidPoint, paidPointFree, paymentTotal, loginDays and lastLoginDay (a test may put
// paid points there); gs_paid_point_present_tbl/<id> holds the paidPoint of a paid-point present;
// gs_information_tbl/<id> holds a notice (order, startTimestamp, title, content) that get_information lists.
using System;
using JsonOrg;
using LitJson;

namespace KiiCorp.Cloud.Storage
{
	internal static class GameServer
	{
		const int SUCCESS = 1000;
		const int LOGINBONUS_ALREADY_RECEIVED = 1200;
		const int INVALID_PURCHASE = 10;
		const int AP_BAD_REQUEST = 2002;
		const int AP_PAID_POINT_NOT_ENOUGH = 2301;
		const int AP_PRESENT_ALREADY_OPENED = 2302;
		const int KII_OBJ_VERSION_ERROR = 5004;
		const int NO_GAMEMONEY = 9001;		// the one code the client's texts read as too little game money

		const int OP_CREATE = 0, OP_DELETE = 1, OP_UPDATE = 2, OP_PAIDPOINT = 3;
		const int GIFT_PAID_POINT_FREE = 3, GIFT_PAID_POINT = 5;
		const int DELETE_REASON_USER_OPEN = 1;

		const string BN_APP_USER = "gs_app_user_tbl";
		const string BN_PAID_POINT_PRESENT = "gs_paid_point_present_tbl";
		const string BN_INFORMATION = "gs_information_tbl";
		const string BN_PRESENTBOX = "us_user_presentbox_tbl";
		const string BN_SKILL_ITEM = "us_skill_item_tbl";
		const string BN_USER_BASIC = "us_user_basic_tbl", OI_USER_BASIC = "user_basic", DISP_NAME_PREFIX = "NAME_";

		static readonly Random s_Random = new Random(1);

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
				return Reply(SUCCESS).Put("ts", DateTimeOffset.UtcNow.ToUnixTimeSeconds()).ToString();
			case "recv_login_bonus":
				return LoginBonus(kiiUserId).ToString();
			case "open_present":
				return OpenPresent(kiiUserId, scope, Str(req, "presentObjectId")).ToString();
			case "get_information":
				return Information().ToString();
			case "request_operation":
				return RequestOperation(kiiUserId, scope, req).ToString();
			case "buy_lottery_skill":
				{
					JsonData row = LotteryRow((int)Num(req, "lotteryId"));
					if (row != null && Num(row, "type") == 1)
					{
						return Points(Reply(AP_PAID_POINT_NOT_ENOUGH), AppUser(kiiUserId)).ToString();
					}
					return LotterySkillItem(kiiUserId, scope, row != null ? Num(row, "Price") : 0).ToString();
				}
			case "buy_lottery_chara":
			case "buy_paid_item":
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

		static string Str(JsonData d, string key) { return d.ContainsKey(key) && d[key] != null && d[key].IsString ? (string)d[key] : string.Empty; }
		static long Num(JsonData d, string key) { return d.ContainsKey(key) && d[key] != null ? JsonValues.AsLong(JsonValues.ToValue(d[key]), 0) : 0; }

		static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		/// <summary>The app user of the Kii user, made with the next free app user ID on first use.</summary>
		static JsonData AppUser(string kiiUserId)
		{
			JsonData user = KiiStore.Read(KiiStore.ObjectPath(string.Empty, BN_APP_USER, kiiUserId));
			if (user != null) return user;
			int id = 0;
			foreach (KiiObject o in KiiStore.List(string.Empty, BN_APP_USER)) id = Math.Max(id, o.GetInt("appUserId", 0));
			user = new JsonObject().Put("appUserId", id + 1).Put("paidPoint", 0).Put("paidPointFree", 0).Put("paymentTotal", 0)
				.Put("loginDays", 0).Put("lastLoginDay", 0).m_Data;
			return SaveAppUser(kiiUserId, user);
		}

		static JsonData SaveAppUser(string kiiUserId, JsonData user) { return KiiStore.Save(string.Empty, BN_APP_USER, kiiUserId, user); }

		/// <summary>One more login day on the first call of a new day (Japan time, as the client counts days).</summary>
		static JsonObject LoginBonus(string kiiUserId)
		{
			JsonData user = AppUser(kiiUserId);
			long today = (Now() + 9 * 3600) / 86400;
			if (Num(user, "lastLoginDay") == today) return Reply(LOGINBONUS_ALREADY_RECEIVED).Put("loginDays", user["loginDays"]);
			user["loginDays"] = new JsonData((int)Num(user, "loginDays") + 1);
			user["lastLoginDay"] = new JsonData(today);
			SaveAppUser(kiiUserId, user);
			return Reply(SUCCESS).Put("loginDays", user["loginDays"]);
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
		/// gs_paid_point_present_tbl holds for the ID; none when it holds nothing). An update or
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
						string presentMstId = Num(requests, "paidPointPresentID").ToString();
						JsonData mst = KiiStore.Read(KiiStore.ObjectPath(string.Empty, BN_PAID_POINT_PRESENT, presentMstId));
						if (mst == null) break;
						string id = "paid_point_" + presentMstId + "_" + Guid.NewGuid().ToString("N");
						JsonData present = new JsonObject().Put("message", string.Empty).Put("presentType", GIFT_PAID_POINT_FREE)
							.Put("presentParams", new int[] { (int)Num(mst, "paidPoint") }).Put("sendKiiUserID", string.Empty)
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

		/// <summary>
		/// The row of the shop's lottery table (the one price list the server shares with the client),
		/// or null. One paid with paid points (type 1) is a paid-point spend, which is never covered.
		/// </summary>
		static JsonData LotteryRow(int lotteryId)
		{
			UnityEngine.TextAsset table = UnityEngine.Resources.Load("shop/lottery_skill", typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
			if (table == null)
			{
				return null;
			}
			JsonData rows = JsonMapper.ToObject(table.text)["data"];
			for (int i = 0; i < rows.Count; i++)
			{
				if (Num(rows[i], "ID") == lotteryId)
				{
					return rows[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Draws a skill item: rarity 1-5 (50/20/15/10/5 %), attack and defense sharing 3 points per
		/// rarity. The price is taken from user_basic's gameMoney (refused when short), and the new
		/// version of user_basic is listed in refreshList for the client to re-read.
		/// </summary>
		static JsonObject LotterySkillItem(string kiiUserId, string scope, long price)
		{
			JsonData basic = KiiStore.Read(KiiStore.ObjectPath(scope, BN_USER_BASIC, OI_USER_BASIC)) ?? JsonValues.NewObject();
			if (Num(basic, "gameMoney") < price) return Reply(NO_GAMEMONEY);
			basic["gameMoney"] = new JsonData((int)(Num(basic, "gameMoney") - price));
			KiiStore.Save(scope, BN_USER_BASIC, OI_USER_BASIC, basic);
			int roll = s_Random.Next(100);
			int rare = roll < 50 ? 1 : roll < 70 ? 2 : roll < 85 ? 3 : roll < 95 ? 4 : 5;
			int total = rare * 3;
			int attack = s_Random.Next(total);
			string id = "si_" + Guid.NewGuid().ToString("N");
			JsonData item = new JsonObject().Put("rare", rare).Put("attack", attack).Put("defense", total - attack)
				.Put("life", 0).Put("skill", 0).Put("critical", 0).Put("icon", 0).Put("mixCount", 0).Put("charaID", string.Empty).m_Data;
			KiiStore.Save(scope, BN_SKILL_ITEM, id, item);
			return Refresh(Refresh(Points(Reply(SUCCESS), AppUser(kiiUserId)), OP_CREATE, BN_SKILL_ITEM, id), OP_UPDATE, BN_USER_BASIC, OI_USER_BASIC).Put("objId", id);
		}
	}
}
