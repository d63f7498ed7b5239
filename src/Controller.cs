/*
 * Runs one parking level: Start enables the chosen car from VariableManager.CarSelected, points
 * the RCC camera at it, records its start pose, activates the level object for the stored level
 * number and sets that level's time limit. Update counts the timer down, shows it as mm:ss, and
 * ends the run exactly once, through TimeOver when time runs out or LevelComplete when
 * VariableManager.CarParked turns true, guarded by the once flag. Completion pays 100 coins and
 * raises levelunlock; the steering buttons write RCC_Settings and highlight the active mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

	/// <summary>
	/// Indexed by level number minus one; its length also caps how far levelunlock can rise.
	/// </summary>
	public GameObject[] Level;
	/// <summary>
	/// Order matters: element 0 is the steering wheel, 1 the arrows and 2 tilt, as used by Start
	/// and the three mode methods.
	/// </summary>
	public GameObject[] controlbtns;
	public GameObject Time_text;
	public GameObject rcccam,rcccanvas;
	public GameObject pausepopup,timeandpause,timeoverpopup,levelcompletepopup;
	public GameObject car1,car2,car3;
	public GameObject Coins_text;
	public GameObject guide;

	public GameObject Buttonsound;

	int LevelNumber;
	int coins;
	/// <summary>
	/// Replaced in Start by the level's limit; 20 seconds applies only when the stored level is
	/// outside 1 to 10.
	/// </summary>
	float time_count=20.0f;
	/// <summary>
	/// True until the run ends; cleared after TimeOver or LevelComplete so neither fires a second
	/// time.
	/// </summary>
	bool once = true;

	// Use this for initialization
	void Start () {
	
		Time.timeScale = 1;
		AudioListener.pause = false;
		VariableManager.CarParked = false;
		// Defaults to level 1 when no key is stored yet.
		LevelNumber = PlayerPrefs.GetInt ("level",1);

		if(VariableManager.CarSelected==1)
		{
			car1.SetActive(true);

			rcccam.GetComponent<RCC_Camera> ()._playerCar = car1.transform;
		}
		else if(VariableManager.CarSelected==2)
		{
			car2.SetActive(true);
			rcccam.GetComponent<RCC_Camera> ()._playerCar = car2.transform;
		}
		else if(VariableManager.CarSelected==3)
		{
			car3.SetActive(true);
			rcccam.GetComponent<RCC_Camera> ()._playerCar = car3.transform;
		}

		// ReSpawn puts the car back here.
		VariableManager.Lastposition = rcccam.GetComponent<RCC_Camera> ()._playerCar.position;
		VariableManager.Lastrotation = rcccam.GetComponent<RCC_Camera> ()._playerCar.rotation;

		if (LevelNumber == 1) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 120f;
		}else if (LevelNumber == 2) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 120f;
		}else if (LevelNumber == 3) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 150f;
		}else if (LevelNumber == 4) { 
			Level[LevelNumber-1].SetActive (true);
			time_count = 150f;
		}else if (LevelNumber == 5) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 120f;
		}else if (LevelNumber == 6) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 150f;
		}else if (LevelNumber == 7) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 140f;
		}else if (LevelNumber == 8) { 
			Level[LevelNumber-1].SetActive (true);
			time_count = 150f;
		}else if (LevelNumber == 9) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 120f;
		}else if (LevelNumber == 10) {
			Level[LevelNumber-1].SetActive (true);
			time_count = 120f;
		}

		// Full opacity marks the active control mode; arrows count as active when neither tilt nor
		// wheel is set.
		if (!RCC_Settings.instance.useAccelerometerForSteering && !RCC_Settings.instance.useSteeringWheelForSteering) {
			controlbtns [1].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} 
		if (RCC_Settings.instance.useAccelerometerForSteering) {
			controlbtns [2].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		} 
		if (RCC_Settings.instance.useSteeringWheelForSteering) {
			controlbtns [0].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		}

		FGAdManager.instance.HideBanner ();
	}

	// Update is called once per frame
	void Update () {

		if (time_count > 0) {
			
			time_count = time_count - Time.deltaTime;

			// E.g. 125.4 s gives minutes 2 and seconds 5, shown as "02:05".
			float minutes = Mathf.FloorToInt(time_count / 60);  
			float seconds = Mathf.FloorToInt(time_count % 60);  

			Time_text.GetComponent<Text> ().text = minutes.ToString ("00") + ":" + seconds.ToString("00");
		}
		else if (once) {

			TimeOver ();
			once = false;
		}

		// Checked after the timer, so if time runs out in the same frame, TimeOver wins and this
		// branch is skipped because once is already false.
		if (VariableManager.CarParked && once) {

			LevelComplete ();
			once = false;
		}

		coins = PlayerPrefs.GetInt ("coins");

		Coins_text.GetComponent<Text> ().text = coins.ToString ("0000");
	
	}

	public void GuideOff()
	{
		guide.SetActive (false);
	}


	public void MoreGames()
	{
		FGAdManager.instance.MoreGames ();
	}

	public void Pause()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		rcccanvas.SetActive (false);
		timeandpause.SetActive (false);
		pausepopup.SetActive (true);
		AudioListener.pause = true;
		// A very small scale rather than zero slows the game almost to a stop.
		Time.timeScale = 0.01f;

		FGAdManager.instance.ShowBanner ();
	}

	public void Resume()
	{
		Time.timeScale = 1;
		Buttonsound.GetComponent<AudioSource>().Play();

		rcccanvas.SetActive (true);
		timeandpause.SetActive (true);
		pausepopup.SetActive (false);
		AudioListener.pause = false;

		FGAdManager.instance.HideBanner ();
	}

	public void NextLevel()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		Application.LoadLevel (2);

		// Raises the stored level by one so the reloaded scene 2 starts the next level.
		PlayerPrefs.SetInt("level", PlayerPrefs.GetInt ("level") + 1);
	}

	public void TimeOver()
	{
		print ("Time Over");
		rcccam.SetActive (false);
		rcccanvas.SetActive (false);
		timeandpause.SetActive (false);
		timeoverpopup.SetActive (true);
		AudioListener.pause = true;

		FGAdManager.instance.ShowBanner ();
		FGAdManager.instance.ShowInterstatial ();
	}

	public void LevelComplete()
	{
		rcccanvas.SetActive (false);
		timeandpause.SetActive (false);
		levelcompletepopup.SetActive (true);

		// Adds 100 to the stored balance. E.g. finishing level 3 with levelunlock 3 and ten levels
		// stores 4 below; replaying level 2 afterwards leaves 4 unchanged.
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 100);
		// Opens the next level, if there is one and it is not open yet.
		if (LevelNumber < Level.Length && PlayerPrefs.GetInt ("levelunlock", 1) <= LevelNumber)
			PlayerPrefs.SetInt ("levelunlock", LevelNumber + 1);

		FGAdManager.instance.ShowBanner ();
		FGAdManager.instance.ShowInterstatial ();
	}

	public void Menu()
	{
		Buttonsound.GetComponent<AudioSource>().Play();
		Application.LoadLevel (0);
	}

	public void Restart()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		Application.LoadLevel (2);
	}

	public void ReSpawn()
	{
		Buttonsound.GetComponent<AudioSource> ().Play ();

		// All three cars are moved, whichever one is active, to the pose recorded in Start.
		car1.transform.position = VariableManager.Lastposition;
		car1.transform.rotation = VariableManager.Lastrotation;

		car2.transform.position = VariableManager.Lastposition;
		car2.transform.rotation = VariableManager.Lastrotation;

		car3.transform.position = VariableManager.Lastposition;
		car3.transform.rotation = VariableManager.Lastrotation;
	}

	public void Steering()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		RCC_Settings.instance.useAccelerometerForSteering = false;
		RCC_Settings.instance.useSteeringWheelForSteering = true;

		// Dims every mode button to half opacity before the chosen one is raised back to full.
		for (int i = 0; i < controlbtns.Length; i++) {
			controlbtns [i].GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
		}
		controlbtns [0].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
	}

	public void Arrow()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		RCC_Settings.instance.useAccelerometerForSteering = false;
		RCC_Settings.instance.useSteeringWheelForSteering = false; 

		for (int i = 0; i < controlbtns.Length; i++) {
			controlbtns [i].GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
		}
		controlbtns [1].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
	}
	public void Tilt()
	{
		Buttonsound.GetComponent<AudioSource>().Play();

		RCC_Settings.instance.useSteeringWheelForSteering = false;
		RCC_Settings.instance.useAccelerometerForSteering = true;

		for (int i = 0; i < controlbtns.Length; i++) {
			controlbtns [i].GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
		}
		controlbtns [2].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
	}

	public void Sound()
	{
		Buttonsound.GetComponent<AudioSource>().Play();
	}

}
