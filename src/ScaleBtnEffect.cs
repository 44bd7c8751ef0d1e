/*
 * Starts an endless ping-pong scale loop on whatever object it is added to: a slow width pulse for
 * one named "light", otherwise a quick elastic bounce.
 */
using UnityEngine;

public class ScaleBtnEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if(gameObject.name == "light")
        {
	        iTween.ScaleTo(gameObject,iTween.Hash("x",0.5f,"time",1f,"easetype",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
        }
        else
	    {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1.05f, "y", 1.1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "loopType", iTween.LoopType.pingPong));
	    }
	}
}
