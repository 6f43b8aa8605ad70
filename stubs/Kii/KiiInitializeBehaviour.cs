// Stand-in for the Kii Cloud SDK's Unity initializer component: on Awake it hands its serialized
// settings to Kii.Initialize.
using KiiCorp.Cloud.Storage;
using UnityEngine;

namespace KiiCorp.Cloud.Unity
{
	public class KiiInitializeBehaviour : MonoBehaviour
	{
		public string AppID = string.Empty;
		public string AppKey = string.Empty;
		public string ServerUrl = string.Empty;

		void Awake()
		{
			Kii.Initialize(AppID, AppKey, ServerUrl);
		}
	}
}
