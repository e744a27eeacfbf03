using UnityEngine;

public class FireWorksDestroyScript : MonoBehaviour {
	public GameObject FireWork;
	public float DestroyTime;
	public float nowTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The check runs before the increment, so destruction happens on the frame after nowTime
		// passes DestroyTime.
		if(nowTime > DestroyTime)
			Destroy (FireWork);
		nowTime += Time.deltaTime;
	}
}
