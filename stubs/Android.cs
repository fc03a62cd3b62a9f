// Stand-in for the Android host activity of the publishing channel: it answers Constant's queries
// from the settings that the host program gives it and prints every call. A watched video is
// reported to the RewardNode object at once; a payment is never made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// getStatus reads "status", getChannel "channel" and so on.
		public static Dictionary<string, string> settings = new Dictionary<string, string> ();

		public T Call<T> (string method, params object[] args)
		{
			Call (method, args);
			return settings.TryGetValue (method.Substring (3).ToLower (), out string value) ? (T)Convert.ChangeType (value, typeof (T)) : default;
		}

		public void Call (string method, params object[] args)
		{
			Debug.Log (("host: " + method + " " + string.Join (" ", args)).TrimEnd ());
			if (method == "openVideo") {
				GameObject.Find ("RewardNode").SendMessage ("RewardSuccess");
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className)
		{
		}

		public T GetStatic<T> (string field) => (T)(object)new AndroidJavaObject ();
	}
}
