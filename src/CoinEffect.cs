using UnityEngine;

public class CoinEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.5f, "y", 1.5f,"z", 1.5f, "islocal", true, "time", 0.5f, "easeType",iTween.EaseType.easeOutBack,"loopType", iTween.LoopType.pingPong));

	}
	
	// Update is called once per frame
	void Update () {
	
		transform.Rotate (new Vector3(0,45,0)*Time.deltaTime);
	}
}
