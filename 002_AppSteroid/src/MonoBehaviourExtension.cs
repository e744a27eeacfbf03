/*
 * Extends MonoBehaviour with WaitAfterExec, which runs an action after a delay using a
 * WaitForSeconds coroutine, and a front-layer check.
 */
using UnityEngine;
using System;
using System.Collections;

public class MonoBehaviourExtension : MonoBehaviour
{
	public void WaitAfterExec( float _wait , Action _act )
	{
		StartCoroutine( _WaitAfterExec( _wait , _act ) );
    }

	// wait後に処理
	private static IEnumerator _WaitAfterExec(float _wait , Action _act )
	{
		yield return new WaitForSeconds(_wait);
		_act();
	}

	// このオブジェクトのレイヤーが最前面か
	public bool IsActive()
	{
		return TransformExtension.IsActive( this );
	}
}
