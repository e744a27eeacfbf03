/*
 * Multiplies a particle system's start size by a factor.
 */
using UnityEngine;

/// <summary>
/// パーティクルの大きさを変える
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class ParticleScaler : MonoBehaviour
{
	// 現在の開始サイズに倍率を掛ける
	public void SetStartSize( float _scale )
	{
		// Calls compound: factors 2 then 3 give six times.
		GetComponent<ParticleSystem>().startSize *= _scale;
	}
}
