// Plain stand-ins for the two outside plug-ins the game calls. Nothing is sent anywhere.
using StandIn;

// Stand-in for the sign-in and achievements service: Login signs in on this machine alone.
public class GoogleGPGS
{
	internal static GoogleGPGS instance;
	bool loggedIn;

	public static GoogleGPGS Instance() => instance ??= new GoogleGPGS();

	public bool IsUserLoggedIn() => loggedIn;

	public void Login()
	{
		loggedIn = true;
		Host.Print("sign-in: signed in");
	}

	public void UnlockAchievement(string id) => Host.Print("sign-in: achievement unlocked " + id);
}

// Stand-in for the ad service: no ad is shown; requests are counted.
public class AdmobAd
{
	internal static AdmobAd instance;
	public int Requests { get; private set; }

	public static AdmobAd Instance() => instance ??= new AdmobAd();

	public void LoadInterstitialAd()
	{
		Requests++;
		Host.Print("ads: interstitial requested");
	}
}
