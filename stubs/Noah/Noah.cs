// Stand-in for the Noah ad, offer-wall and review SDK (namespace NoahUnity), used by NoahHandler.
// No server is reached: the SDK connects and registers the GUID locally, reports no banner, banner
// wall, offer, reward or review as available (flags false, sizes zero, no rewards), and answers
// every request at once through the handler's own result methods, sent by name to the object
// called "Noah" as the device plug-in sends them.
using UnityEngine;

namespace NoahUnity
{
	/// <summary>The result methods the SDK calls on the handler, each with a JSON argument.</summary>
	public interface NoahHandlerInterface
	{
		void OnConnect(string arg);
		void OnCommit(string arg);
		void OnGUID(string arg);
		void OnBannerView(string arg);
		void OnOffer(string arg);
		void OnRewardView(string arg);
		void OnReview(string arg);
		void OnDelete(string arg);
		void NoahBannerWallViewControllerDidFnish(string arg);
	}

	public class Noah
	{
		public enum ResultState
		{
			NONE = 0,
			AUTHENTICATION_SUCCESS = 1,
			AUTHENTICATION_API_KEY_NOTMATCH = 2,
			AUTHENTICATION_API_KEY_EXPIRED = 3,
			DISPLAY_SUCCESS = 4,
			DISPLAY_FAILURE_RETRY = 5,
			CLOSE_BY_USER = 6,
			MORE_POINT_IS_REQUIRED = 7,
			NOT_EXIST_GUID = 8,
		}

		public enum BannerSize { SIZE_320_BT, SIZE_728_BT }
		public enum Orientation { VERTICAL, HORIZONTAL }
		public enum BannerEffect { NONE }
		public enum RewardEffect { NONE }

		const string HANDLER_OBJECT = "Noah";

		static readonly Noah s_Instance = new Noah();

		public static Noah Instance { get { return s_Instance; } }

		/// <summary>The state of a result code; an unknown code is NONE.</summary>
		public static ResultState ConvertResultState(int result)
		{
			return System.Enum.IsDefined(typeof(ResultState), result) ? (ResultState)result : ResultState.NONE;
		}

		public bool GetBannerFlag() { return false; }
		public bool GetBannerWallFlag() { return false; }
		public bool GetOfferFlag() { return false; }
		public bool GetRewardFlag() { return false; }
		public bool GetReviewFlag() { return false; }
		public int GetRewardNum() { return 0; }
		public Vector2 GetBannerSize(BannerSize size) { return Vector2.zero; }
		public Vector2 GetRewardSize() { return Vector2.zero; }

		public void SetDebugMode(bool flag) { }
		public void SetBannerEffect(BannerEffect effect) { }
		public void SetRewardEffect(RewardEffect effect) { }
		public void Suspend() { }
		public void Resume() { }
		public void Close() { }
		public void CloseBanner() { }

		public void Connect(string consumerKey, string secretKey)
		{
			Answer("OnConnect", ResultState.AUTHENTICATION_SUCCESS, null);
		}

		/// <summary>With an action id the connection also commits the action.</summary>
		public void Connect(string consumerKey, string secretKey, string actionId)
		{
			Answer("OnConnect", ResultState.AUTHENTICATION_SUCCESS, null);
			Answer("OnCommit", ResultState.AUTHENTICATION_SUCCESS, actionId);
		}

		public void SetGUID(string guid) { Answer("OnGUID", ResultState.AUTHENTICATION_SUCCESS, null); }
		public void ShowBannerView(BannerSize size, float x, float y) { Answer("OnBannerView", ResultState.NONE, null); }
		public void BannerWall(Orientation orientation) { Answer("NoahBannerWallViewControllerDidFnish", ResultState.NONE, null); }
		public void Offer(string guid, Orientation orientation) { Answer("OnOffer", ResultState.NONE, null); }
		public void GetRewardView(int x, int y) { Answer("OnRewardView", ResultState.NONE, null); }
		public void Review(string tag) { Answer("OnReview", ResultState.NONE, null); }
		/// <summary>Nothing is stored, so deleting succeeds.</summary>
		public void Delete() { Answer("OnDelete", ResultState.AUTHENTICATION_SUCCESS, null); }

		static void Answer(string method, ResultState result, string actionId)
		{
			GameObject handler = GameObject.Find(HANDLER_OBJECT);
			if (handler == null) return;
			string json = "{\"result\":" + (int)result;
			if (actionId != null) json += ",\"action_id\":\"" + actionId.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			handler.SendMessage(method, json + "}", SendMessageOptions.DontRequireReceiver);
		}
	}
}
