/*
 * Level grid: Start opens the first levelunlock buttons from PlayerPrefs, scrolls the container
 * past the first page when more than five are open, and parks a pulsing video button on the first
 * locked level. Play stores the chosen level and marks a selection; Next then loads scene 2
 * asynchronously and Update mirrors its progress in the loading bar. A finished rewarded video
 * jumps to the first locked level and saves it as unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class LevelSelection : MonoBehaviour {

	public GameObject[] level;
	public GameObject[] lockimages;
	public GameObject loadingfill;
	public GameObject loadingpanel;
	public GameObject levelselection, Carselection;
	public GameObject Buttonsound;
	public GameObject Container;

	public GameObject popup;
	public GameObject videobtn;

	int levelunlock;


	// Use this for initialization
	void Start () {

		Time.timeScale = 1;
		AudioListener.pause = false;

		levelunlock = PlayerPrefs.GetInt ("levelunlock",1);

		// levelunlock counts open levels, so indices 0 to levelunlock minus 1 are enabled; e.g. 3
		// opens levels 1 to 3.
		for (int i = 0; i < levelunlock; i++) {
			
			lockimages[i].SetActive (false);
			level [i].GetComponent<Button> ().enabled = true;
		}

		if (levelunlock > 5) {
			Container.transform.localPosition = new Vector3 (-790, 86, 0);
		}

		if (levelunlock < 10) {
			// Index levelunlock is the first locked level, so with 3 unlocked the button sits on
			// level 4.
			videobtn.transform.SetParent (level [levelunlock].transform);
			videobtn.transform.localPosition = new Vector3 (0, 0, 0);
		} else {
			videobtn.SetActive (false);
		}

		iTween.ScaleTo(videobtn, iTween.Hash("x", 1.1, "y", 1.1,"z", 1.1, "islocal", true, "time", 0.5f, "easeType",iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong));
		iTween.RotateTo(videobtn, iTween.Hash("z", 180, "islocal", true, "time", 1f, "easeType", iTween.EaseType.easeInBounce,"looptype",iTween.LoopType.pingPong));

		FGAdManager.instance.ShowBanner ();
	}

	// Update is called once per frame
	void Update () {
		if (isok)
		{
			if (asyncop.isDone)
			{
				loadingfill.GetComponent<Image>().fillAmount = 1f;
			}
			else
			{
				loadingfill.GetComponent<Image>().fillAmount = asyncop.progress;
			}

		}
	}



	public void Play(int levelNumber)
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		for (int i = 0; i < level.Length; i++) {
			level[i].transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		}

		level [levelNumber - 1].transform.localScale = new Vector3(1f, 1f, 1f);

		PlayerPrefs.SetInt ("level", levelNumber);

		print (levelNumber);
		// Next does nothing until a level has been picked here.
		select = true;
	}
	public void Next()
	{
		if (select) {
			
			asyncop = Application.LoadLevelAsync (2);
			loadingpanel.SetActive (true);
			levelselection.SetActive (false);
			isok = true;
			FGAdManager.instance.ShowUnityAD ();

		}
	}

	public void Back()
	{
		levelselection.SetActive (false);
		Carselection.SetActive (true);
	}

	AsyncOperation asyncop;

	bool select;
	/// <summary>
	/// Set once a load has started, so Update only reads asyncop after it exists.
	/// </summary>
	bool isok;



	public void Sound()
	{
		Buttonsound.GetComponent<AudioSource>().Play();
	}

	public void ShowRewardedAd()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);

		} else {
			popup.SetActive (true);
			Invoke ("active_false", 1f);
		}

		
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:

			unlock_Level ();
			break;
		case ShowResult.Skipped:

			break;
		case ShowResult.Failed:

			break;
		}
	}
	void active_false()
	{
		popup.SetActive (false);
	}

	void unlock_Level()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		// Plays the first locked level, one past the highest unlocked, and the unlock is saved
		// after the load is started.
		PlayerPrefs.SetInt ("level", levelunlock+1);

		asyncop = Application.LoadLevelAsync (2);
		loadingpanel.SetActive (true);
		levelselection.SetActive (false);
		isok = true;

		PlayerPrefs.SetInt ("levelunlock", levelunlock+1);
	}
}
