using UnityEngine;

public class carrotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 30 degrees per second around Y, independent of frame rate.
		transform.Rotate (new Vector3(0,30,0)*Time.deltaTime);
	}
}
