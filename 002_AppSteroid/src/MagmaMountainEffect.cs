/*
 * Alternately plays and stops a particle effect, re-rolling each phase's length when it ends.
 */
using UnityEngine;

public class MagmaMountainEffect : MonoBehaviour {

	[SerializeField]
	ParticleSystem effect;

	float count = 0;
	bool isPlay = false;
	/// <summary>
	/// The first play starts after 5 seconds.
	/// </summary>
	float timeOut = 5;

	// Use this for initialization
	void Start () {
		effect.Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		count += Time.deltaTime;
		if (count >= timeOut) {
			if (!isPlay) {
				effect.Play ();
				isPlay = true;
				// The integer overload excludes the maximum, so bursts last 4, 5 or 6 seconds and
				// pauses 7, 8 or 9.
				timeOut = Random.Range (4, 7);
			} else {
				effect.Stop ();
				isPlay = false;
				timeOut = Random.Range (7, 10);
			}
			count = 0;
		}
	}

}
