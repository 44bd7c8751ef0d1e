using UnityEngine;

public class LoopRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
        this.gameObject.transform.Rotate(new Vector3(0, 0, 0));
        // Three turns on y at speed 130, looping from the start each time.
        iTween.RotateTo(gameObject, iTween.Hash("y", -1080f, "loopType", iTween.LoopType.loop, "speed", 130f, "easeType", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	 
	}
}
