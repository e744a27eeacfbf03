/*
 * Holds five groups of particle systems. Awake scales the start size, start speed, start rotation
 * and gravity modifier of each system by effectScale. FireWorksChange sets the start color of
 * every system in one group, chosen by an index from 0 to 4.
 */
using UnityEngine;

public class FireWorksScaleScript : MonoBehaviour {

	// 花火の大きさ
	[SerializeField,Header("花火の大きさ")]
	public float effectScale = 1.0f;

	public ParticleSystem[] FireWorks01 = new ParticleSystem[4];
	public ParticleSystem[] FireWorks02 = new ParticleSystem[4];
	public ParticleSystem[] FireWorks03 = new ParticleSystem[4];
	public ParticleSystem[] FireWorks04 = new ParticleSystem[4];
	public ParticleSystem[] FireWorks05 = new ParticleSystem[4];

	/// <summary>
	/// Each multiplication is applied once per Awake to the referenced systems. For example, an
	/// effectScale of 2 turns a startSize of 0.5 into 1 and doubles the gravity modifier.
	/// </summary>
	void Awake () {

		for(int i=0;i<FireWorks01.Length;i++){
			FireWorks01[i].startSize *= effectScale;
			FireWorks01[i].startSpeed *= effectScale;
			FireWorks01[i].startRotation *= effectScale;
			FireWorks01[i].gravityModifier *= effectScale;
		}
		for(int i=0;i<FireWorks02.Length;i++){
			FireWorks02[i].startSize *= effectScale;
			FireWorks02[i].startSpeed *= effectScale;
			FireWorks02[i].startRotation *= effectScale;
			FireWorks02[i].gravityModifier *= effectScale;
		}
		for(int i=0;i<FireWorks03.Length;i++){
			FireWorks03[i].startSize *= effectScale;
			FireWorks03[i].startSpeed *= effectScale;
			FireWorks03[i].startRotation *= effectScale;
			FireWorks03[i].gravityModifier *= effectScale;
		}
		for(int i=0;i<FireWorks04.Length;i++){
			FireWorks04[i].startSize *= effectScale;
			FireWorks04[i].startSpeed *= effectScale;
			FireWorks04[i].startRotation *= effectScale;
			FireWorks04[i].gravityModifier *= effectScale;
		}
		for(int i=0;i<FireWorks05.Length;i++){
			FireWorks05[i].startSize *= effectScale;
			FireWorks05[i].startSpeed *= effectScale;
			FireWorks05[i].startRotation *= effectScale;
			FireWorks05[i].gravityModifier *= effectScale;
		}
	}

	void Start () {
	}

	void Update () {
	}

	//花火の色を変更する。
	public void FireWorksChange(int no,Vector4 startColor){
		// Cases 0–4 map to FireWorks01–FireWorks05. Any other number changes no colors.
		switch(no){
		case 0:
			// Each loop runs over the array's actual length, so groups sized in the inspector to
			// other than 4 still work.
			for ( int i=0; i < FireWorks01.Length;i ++){
				FireWorks01[i].startColor = startColor;	
			}
			break;
		case 1:
			for ( int i=0; i < FireWorks02.Length;i ++){
				FireWorks02[i].startColor = startColor;	
			}
			break;
		case 2:
			for ( int i=0; i < FireWorks03.Length;i ++){
				FireWorks03[i].startColor = startColor;	
			}
			break;
		case 3:
			for ( int i=0; i < FireWorks04.Length;i ++){
				FireWorks04[i].startColor = startColor;	
			}
			break;
		case 4:
			for ( int i=0; i < FireWorks05.Length;i ++){
				FireWorks05[i].startColor = startColor;	
			}
			break;
		}
	}
}
