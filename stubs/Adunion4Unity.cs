// Stand-in for the Adunion4Unity ad service: it shows and opens nothing, and logs what it was
// asked to show or open.
using UnityEngine;

public class Adunion4Unity
{
	static readonly Adunion4Unity instance = new Adunion4Unity();

	public static Adunion4Unity Instance { get { return instance; } }

	public void showInterstitialAd(string place) { Debug.Log("Ad: interstitial " + place); }

	public void showBannerAd(int position) { Debug.Log("Ad: banner at " + position); }

	public void closeBannerAd() { Debug.Log("Ad: banner closed"); }

	public void destroy() { Debug.Log("Ad: destroyed"); }

	public void linkTo(string link) { Debug.Log("Ad: open link " + link); }
}
