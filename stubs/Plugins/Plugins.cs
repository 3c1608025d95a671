// Stand-ins for the sign-in and ad services the game reaches: Google Play Games (through Unity's
// Social local user, which signs in), Facebook (a local log-in flag) and the AdMob banner script.
// None of these services is rebuilt; each call is logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform s_instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Instance { get { return s_instance; } }

		public static PlayGamesPlatform Activate()
		{
			Debug.Log("PlayGamesPlatform.Activate");
			return s_instance;
		}

		public ILocalUser localUser { get { return Social.localUser; } }
		public void ShowAchievementsUI() { Debug.Log("PlayGamesPlatform.ShowAchievementsUI"); }
		public void ShowLeaderboardUI() { Debug.Log("PlayGamesPlatform.ShowLeaderboardUI"); }

		public void SignOut()
		{
			Debug.Log("PlayGamesPlatform.SignOut");
			Social.SignOut();
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json { }
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, FacebookDelegate callback)
	{
		Debug.Log("FB.Login " + scope);
		IsLoggedIn = true;
		callback(new FBResult());
	}

	public static void Logout()
	{
		Debug.Log("FB.Logout");
		IsLoggedIn = false;
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static void ShowBanner() { Debug.Log("GoogleMobileAdsDemoScript.ShowBanner"); }
	public static void HideBanner() { Debug.Log("GoogleMobileAdsDemoScript.HideBanner"); }
}
