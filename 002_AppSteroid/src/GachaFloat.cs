/*
 * Bobs the object 10 units down and back in local space, eased, two seconds each way.
 */
using UnityEngine;

public class GachaFloat : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveAdd(gameObject,iTween.Hash(
			"y",-10.0f,"time",2.0f,"looptype",iTween.LoopType.pingPong,"islocal",true,"easetype",iTween.EaseType.easeInOutQuad
		));
		
	}

}
