using UnityEngine;

public class FollowCamMainMenu : MonoBehaviour {

	public GameObject Car;
	Vector3 dis;

	// Use this for initialization
	void Start () {
	
		// Offset captured once, so the camera follows position but not rotation.
		dis = transform.position - Car.transform.position;
	}

	// Update is called once per frame

	void LateUpdate () {
	
		// LateUpdate runs after the car moves this frame, avoiding a one-frame lag.
		transform.position = Car.transform.position + dis;

	}
}
