/*
 * Drives the car-picking screen: a counter from 1 to 3 tracks which of three cars is on display,
 * and Right and Left step it by one while tweening the outgoing car away, the incoming car into
 * view and switching the matching specs panel. Ownership of the second and third cars is read from
 * the PlayerPrefs keys car1 and car2, which are bought with the balance stored under coins. Select
 * writes the counter to VariableManager.CarSelected only when that car is free or owned, then
 * swaps to the level panel and asks for an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	public GameObject Car1, Car2, Car3;
	public GameObject bj, LevelSelection;
	public GameObject lock1, lock2;
	public GameObject ButtonSound;

	public GameObject Coins_text;
	public GameObject coin_popup;

	public GameObject specs1, specs2,specs3;

	int coins;
	/// <summary>
	/// Index of the car on display, 1 to 3; Right stops at 3 and Left at 1, because each method
	/// only handles its two valid starting values.
	/// </summary>
	int count=1;

	// Use this for initialization
	void Start () {
	
		Time.timeScale = 1;
		AudioListener.pause = false;

		FGAdManager.instance.ShowBanner();
	}

	// Update is called once per frame
	void Update () {

		// Polled every frame, so a purchase hides the padlock without extra wiring; key car1 gates
		// the second car and car2 the third.
		if(PlayerPrefs.GetInt("car1")==1)
			lock1.SetActive (false);
		if(PlayerPrefs.GetInt("car2")==1)
			lock2.SetActive (false);

		coins = PlayerPrefs.GetInt ("coins");


		// Format "0000" pads to four digits, e.g. 75 shows as 0075; larger balances show all their
		// digits.
		Coins_text.GetComponent<Text> ().text = coins.ToString("0000");
	
	}

	public void Right()
	{
		if (count == 1) {

			ButtonSound.GetComponent<AudioSource>().Play();

			// Time 0 snaps the leaving car out at once, while the arriving car eases in over half
			// a second.
			iTween.MoveTo(Car1, iTween.Hash("y", -220,  "islocal", true, "time", 0.0f, "easeType",iTween.EaseType.linear));
			iTween.MoveTo(Car2, iTween.Hash("y", -227.6f,  "islocal", true, "time", 0.5f, "easeType",iTween.EaseType.easeInElastic));

			lock2.SetActive (false);
			// A padlock is shown only for the car now on display, and only if that car is not yet
			// bought.
			if(PlayerPrefs.GetInt("car1")!=1)
				lock1.SetActive (true);

			specs1.SetActive (false);
			specs2.SetActive (true);
			specs3.SetActive (false);
			count = 2;
		}
		else if(count==2)
		{
			ButtonSound.GetComponent<AudioSource>().Play();

			iTween.MoveTo(Car2, iTween.Hash("y", -220,  "islocal", true, "time", 0.0f, "easeType",iTween.EaseType.linear));
			iTween.MoveTo(Car3, iTween.Hash("y", -228.5f,  "islocal", true, "time", 0.5f, "easeType",iTween.EaseType.easeInElastic));

			lock1.SetActive (false);

			if(PlayerPrefs.GetInt("car2")!=1)
				lock2.SetActive (true);
			specs1.SetActive (false);
			specs3.SetActive (true);
			specs2.SetActive (false);
			count = 3;
		}	
	}

	public void Left()
	{
		if (count == 3) {

			ButtonSound.GetComponent<AudioSource>().Play();

			iTween.MoveTo(Car3, iTween.Hash("y", -220,  "islocal", true, "time", 0.0f, "easeType",iTween.EaseType.linear));
			iTween.MoveTo(Car2, iTween.Hash("y", -227.6f,  "islocal", true, "time", 0.5f, "easeType",iTween.EaseType.easeInElastic));

			if(PlayerPrefs.GetInt("car1")!=1)
				lock1.SetActive (true);
			lock2.SetActive (false);
			specs1.SetActive (false);
			specs2.SetActive (true);
			specs3.SetActive (false);
			count = 2;
		}
		else if(count==2)
		{
			ButtonSound.GetComponent<AudioSource>().Play();

			iTween.MoveTo(Car2, iTween.Hash("y", -220,  "islocal", true, "time", 0.0f, "easeType",iTween.EaseType.linear));
			iTween.MoveTo(Car1, iTween.Hash("y", -228.5f,  "islocal", true, "time", 0.5f, "easeType",iTween.EaseType.easeInElastic));

			lock1.SetActive (false);
			lock2.SetActive (false);
			specs2.SetActive (false);
			specs1.SetActive (true);
			specs3.SetActive (false);
			count = 1;
		}	
	}

	public void Select()
	{
		ButtonSound.GetComponent<AudioSource>().Play();

		if (count == 1) {
			VariableManager.CarSelected = count; 
			bj.SetActive (false);		
			LevelSelection.SetActive (true);

			FGAdManager.instance.ShowInterstatial ();
		}
		// Car 1 needs no purchase; cars 2 and 3 pass only once their flag is 1, otherwise the
		// press plays the click and nothing else.
		if (count == 2 &&  PlayerPrefs.GetInt ("car1")==1) {
			VariableManager.CarSelected = count; 
			bj.SetActive (false);	
			LevelSelection.SetActive (true);

			FGAdManager.instance.ShowInterstatial ();
		}
		if (count == 3 &&  PlayerPrefs.GetInt ("car2")==1) {
			VariableManager.CarSelected = count; 
			bj.SetActive (false);		
			LevelSelection.SetActive (true);

			FGAdManager.instance.ShowInterstatial ();
		}
	}

	public void Back()
	{
		ButtonSound.GetComponent<AudioSource>().Play();
		Application.LoadLevel (0);

		FGAdManager.instance.ShowInterstatial ();

	}

	public void BuyCar1()
	{
		// The check uses the balance read in the last Update, while the deduction re-reads
		// PlayerPrefs; e.g. 520 coins leaves 20 and unlocks car 2.
		if (coins > 499) {
			
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 500);
			lock1.SetActive (false);
			PlayerPrefs.SetInt ("car1",1);
		} else {
			
			coin_popup.SetActive (true);
			// popupoff is called by name after 1.5 seconds to hide the warning again.
			Invoke ("popupoff", 1.5f);
		}
	}

	public void BuyCar2()
	{
		if (coins > 999) {

			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 1000);
			lock2.SetActive (false);
			PlayerPrefs.SetInt ("car2",1);
		} else {
			
			coin_popup.SetActive (true);
			Invoke ("popupoff", 1.5f);
		}
	}


	void popupoff()
	{
		coin_popup.SetActive (false);
	}
}
