/*
 * Singleton reached through instance, which is set in Start and kept across scene loads. Banner
 * and interstitial calls are forwarded to the AdmobAdListener on the object tagged AdManager,
 * looked up again on each call, while Unity Ads is initialized here with UnityID and plays the
 * video placement. RateUs opens a store page built in Awake from RateUsLink.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class FGAdManager : MonoBehaviour {
	

	public string UnityID;
	string rateuslink;

	public string RateUsLink=string.Empty;

	string moregameslink = "https://play.google.com/store/apps/developer?id=Sample+Studio";



	/// <summary>
	/// Null until this object's Start runs, so callers reaching it from their own Start depend on
	/// this one having started first.
	/// </summary>
	public static FGAdManager instance{get;set;}

	// Use this for initialization

	void Awake()
	{
		
		// Built once in Awake, so RateUsLink must be set in the inspector beforehand; later
		// changes are not picked up.
		rateuslink = "https://play.google.com/store/apps/details?id="+RateUsLink;
	}

	void Start()
	{
		Advertisement.Initialize (UnityID, false);
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	public void RateUs()
	{
		
		Application.OpenURL (rateuslink);
	}

	public void HideBanner()
	{
		GameObject.FindGameObjectWithTag ("AdManager").GetComponent<AdmobAdListener>().HideBannerAd();
	}

	public void MoreGames()
	{
		Application.OpenURL (moregameslink);
		print ("rate us button press");
	}

	public void ShowBanner()
	{
		
		GameObject.FindGameObjectWithTag ("AdManager").GetComponent<AdmobAdListener>().ShowBannerAd();
	}

	public void ShowInterstatial()
	{
		
		GameObject.FindGameObjectWithTag ("AdManager").GetComponent<AdmobAdListener>().ShowInterstital();
	}

	public void ShowUnityAD()
	{
		print ("Unity AD");
		if (Advertisement.IsReady("video")) {
			Advertisement.Show("video", new ShowOptions { resultCallback = HandelResult });
		}
	}

	void HandelResult(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			print ("Ad completely seen");
			break;

		case ShowResult.Skipped:
			print ("Ad skipped");
			break;

		case ShowResult.Failed:
			print ("internet issue ");
			break;
		}
	}

	
}
