using UnityEngine;

public class DebugObj : MonoBehaviour
{
	// Use this for initialization
	void Awake () {
	    
        // Active only in debug builds.
        this.gameObject.SetActive(DebugManager.IS_DEBUG);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
