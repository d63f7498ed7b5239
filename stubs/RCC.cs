// Stand-in for Realistic Car Controller, a paid add-on: the camera's target and the steering settings.
using UnityEngine;

public class RCC_Camera : MonoBehaviour {
	public Transform _playerCar;
}

public class RCC_Settings {
	public static RCC_Settings instance = new RCC_Settings ();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}
