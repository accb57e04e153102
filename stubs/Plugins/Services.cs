// Stand-ins of the services the game talks to: Unity Ads, billing, game service, social sharing and
// notifications. No network is here: ads are never ready, billing answers unpaid, the others print what they would send.
using UnityEngine;

namespace SimpleJSON { }
namespace UnityEngine.UI { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode) { Debug.Log("[ads] initialize " + gameId); }
		public static bool isReady() { return false; }
		public static void Show() { Debug.Log("[ads] show"); }
	}
}

public class UM_Ad
{
	public static UM_Ad me = new UM_Ad();
	public void Post_AD() { Debug.Log("[ads] interstitial requested: no ad network"); }
}

// No store here: every purchase answers unpaid.
public class UM_Billing
{
	public static UM_Billing me = new UM_Billing();
	public void BuyItem(int option)
	{
		Debug.Log("[billing] buy option " + option + ": not paid");
		Lobby_Manager.me.InAppFail();
	}
}

public class UM_GameService
{
	public static UM_GameService me = new UM_GameService();
	public void ReportScore(int score) { Debug.Log("[game service] score " + score); }
	public void ReportArchievement(string id) { Debug.Log("[game service] achievement " + id); }
	public void Show_Board() { Debug.Log("[game service] leaderboard shown"); }
	public void Show_Arch() { Debug.Log("[game service] achievements shown"); }
}

public class UM_Social
{
	public static UM_Social me = new UM_Social();
	public void ScreenshotToFacebook() { Debug.Log("[social] screenshot to Facebook"); }
	public void ScreenshotToTwitter() { Debug.Log("[social] screenshot to Twitter"); }
	public void ShareLinkToFaceBook() { Debug.Log("[social] link to Facebook"); }
	public void ShareLinkToTwitter() { Debug.Log("[social] link to Twitter"); }
}

public class UM_Notifications
{
	public static UM_Notifications me = new UM_Notifications();
	public void End_Noti() { Debug.Log("[notifications] ended"); }
}
