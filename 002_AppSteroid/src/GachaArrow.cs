/*
 * On start, loops the object between its place and local y -20, and between its scale and 1.2,
 * every half second.
 */
using UnityEngine;

public class GachaArrow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject,iTween.Hash(
			"y",-20,"time",0.5f,"looptype",iTween.LoopType.pingPong,"islocal",true
		));
		
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "islocal", true));
	}

}
