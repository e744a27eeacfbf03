using UnityEngine;

public class noEffectChanger : MonoBehaviour {
	public int EffectNo;
	// Use this for initialization
	void Start () {
		float rate = 0;
		int row = 0;
		// EffectNo 0..6 uses row 5 at (n+1)/8, so 0 gives 0.125 and 6 gives 0.875. EffectNo 7 and
		// up uses row 6 at (n-7)/8, so 7 gives 0.
		if (EffectNo < 7) {
			row = 5;
			rate = (EffectNo+1) * 0.125f;
		} else {
			row = 6;
			rate = (EffectNo-7) * 0.125f;
		}

		var ps = GetComponent<ParticleSystem>();

		var tsa = ps.textureSheetAnimation;

		tsa.rowIndex = row;

		// A constant curve holds each particle on one fixed normalized frame of that row instead
		// of animating.
		tsa.frameOverTime = new ParticleSystem.MinMaxCurve(rate, rate);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
