// Stand-ins for the ad services (ShowAdmob, SocialManager): no ad is shown; each request is logged.
using UnityEngine;

public class ShowAdmob
{
	public static readonly ShowAdmob Instance = new ShowAdmob ();
	public void ShowBigBanner () => Debug.Log ("ShowAdmob stand-in: ShowBigBanner, no ad shown.");
}

public class SocialManager
{
	public static readonly SocialManager Instance = new SocialManager ();
	public void RequestUnityAds () => Debug.Log ("SocialManager stand-in: RequestUnityAds, no ad loaded.");
	public void ShowUnityAds () => Debug.Log ("SocialManager stand-in: ShowUnityAds, no ad shown.");
}
