using UnityEngine;

public class HammerRotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// One full turn every 15 s, looping forever.
		iTween.RotateBy (this.gameObject, iTween.Hash ("y", 1, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.loop, "time", 15));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
