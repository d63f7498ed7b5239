using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parking target; fills a bar while the car stays inside the trigger, aligned and close.
/// </summary>
public class EndPoint : MonoBehaviour {

	public GameObject Parking_bar,fillbar;
	public GameObject Car1,Car2,Car3;
	GameObject Car;

	bool fill_bool;
	float fillamount, eangle, distance;

	// Use this for initialization
	void Start () {

		if(VariableManager.CarSelected==1)
		{
			Car = Car1;
		}
		else if(VariableManager.CarSelected==2)
		{
			Car = Car2;
		}
		else if(VariableManager.CarSelected==3)
		{
			Car = Car3;
		}
	}

	// Update is called once per frame
	void Update () {
		

		distance = Vector3.Distance (Car.transform.position, transform.position);
		// Difference of 0–360 angles brought into 0–360, so alignment reads just below 360 or just
		// above 0; both bands are accepted.
		eangle = (Car.transform.eulerAngles.y - transform.eulerAngles.y + 360) % 360;


		fillbar.GetComponent<Image> ().fillAmount = fillamount;

		if (eangle > 355.0f || eangle < 5.0f) {
			if (distance < 2 && fill_bool) {
				
				// Fills in 5 s, e.g. 0.2 per second of continued alignment.
				fillamount = fillamount + Time.deltaTime / 5;

			} else {

				// Any misalignment or drift beyond 2 units resets progress to zero.
				fillamount = 0f;
			}
		} else {
			
			fillamount = 0f;
		}

		// CarParked stays true until Controller.Start clears it for the next level.
		if (fillamount > 1f) {
			VariableManager.CarParked = true;
			Parking_bar.SetActive (false);
		} 

	} 

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			
			Parking_bar.SetActive (true);

			fill_bool = true;
		}

	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) {
			
			Parking_bar.SetActive (false);

			fill_bool = false;

			fillamount = 0f;
		}
	}

}
