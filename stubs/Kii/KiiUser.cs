// Stand-in for the Kii Cloud SDK's users (KiiUser, its Builder, UserFields): accounts are kept in
// the local store (StoreDir/users/<id>/user.json, the password as a salted hash), so a user
// registered in one run logs in on the next. Calls answer on a later frame.
using System;
using System.Security.Cryptography;
using System.Text;
using JsonOrg;
using KiiUnitySDK;
using LitJson;

namespace KiiCorp.Cloud.Storage
{
	public delegate void KiiUserCallback(KiiUser user, Exception e);

	public class UserFields
	{
		public string Displayname { get; set; }
	}

	public class KiiUser
	{
		public class Builder
		{
			readonly string m_Username;
			internal Builder(string username) { m_Username = username; }
			public KiiUser Build() { return new KiiUser { Username = m_Username }; }
		}

		public static KiiUser CurrentUser { get; private set; }

		public string ID { get; private set; }
		public string Username { get; private set; }
		public string Displayname { get; set; }

		/// <summary>
		/// Accepts any non-empty name, unlike the Kii Cloud SDK, which also rejects names that
		/// break its username format rules.
		/// </summary>
		public static Builder BuilderWithName(string username)
		{
			if (string.IsNullOrEmpty(username)) throw new ArgumentException("username is empty");
			return new Builder(username);
		}

		public void Register(string password, KiiUserCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				if (ID != null) { callback(this, CloudException.Of(400, "INVALID_INPUT_DATA", "already registered")); return; }
				if (string.IsNullOrEmpty(password)) { callback(this, CloudException.Of(400, "INVALID_INPUT_DATA", "password is empty")); return; }
				if (FindByName(Username) != null) { callback(this, CloudException.Of(409, "USER_ALREADY_EXISTS", "User with loginName " + Username + " already exists")); return; }
				ID = Guid.NewGuid().ToString("N");
				JsonData account = new JsonObject().Put("loginName", Username).Put("salt", Guid.NewGuid().ToString("N")).m_Data;
				account["passwordHash"] = Hash((string)account["salt"], password);
				Write(account);
				CurrentUser = this;
				callback(this, null);
			});
		}

		/// <summary>
		/// The identifier is matched against login names only in this stub, whereas Kii Cloud also
		/// accepts a user's email address or phone number here.
		/// </summary>
		public static void LogIn(string userIdentifier, string password, KiiUserCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				string id = FindByName(userIdentifier);
				JsonData account = id != null ? KiiStore.Read(KiiStore.UserPath(id)) : null;
				if (account == null || (string)account["passwordHash"] != Hash((string)account["salt"], password ?? string.Empty))
				{
					callback(null, CloudException.Of(400, "invalid_grant", "The user was not found or a wrong password was given"));
					return;
				}
				KiiUser user = new KiiUser { ID = id, Username = userIdentifier };
				user.Displayname = account.ContainsKey("displayName") ? (string)account["displayName"] : null;
				CurrentUser = user;
				callback(user, null);
			});
		}

		public void Update(UserFields userFields, KiiUserCallback callback)
		{
			KiiAsyncPump.Post(() =>
			{
				JsonData account = ID != null ? KiiStore.Read(KiiStore.UserPath(ID)) : null;
				if (account == null) { callback(this, CloudException.Of(404, "USER_NOT_FOUND", "user is not registered")); return; }
				if (userFields.Displayname != null) Displayname = userFields.Displayname;
				Write(account);
				callback(this, null);
			});
		}

		public KiiBucket Bucket(string bucketName)
		{
			if (ID == null) throw new InvalidOperationException("user is not registered");
			return new KiiBucket("users/" + ID, bucketName);
		}

		void Write(JsonData account)
		{
			account["displayName"] = JsonValues.From(Displayname);
			KiiStore.Write(KiiStore.UserPath(ID), account);
		}

		/// <summary>The ID of the user with this login name, or null.</summary>
		static string FindByName(string username)
		{
			string dir = System.IO.Path.Combine(Kii.StoreDir, "users");
			if (string.IsNullOrEmpty(username) || !System.IO.Directory.Exists(dir)) return null;
			foreach (string userDir in System.IO.Directory.GetDirectories(dir))
			{
				string id = Uri.UnescapeDataString(System.IO.Path.GetFileName(userDir));
				JsonData account = KiiStore.Read(KiiStore.UserPath(id));
				if (account != null && (string)account["loginName"] == username) return id;
			}
			return null;
		}

		static string Hash(string salt, string password)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(salt + ":" + password)));
		}
	}
}
