/*
 * Moves and zooms a map to show where a rival lives. While the search runs, RandomStart picks a
 * random prefecture every 0.5 s, and each pick starts a half-second glide. SetAddress stops that
 * and glides to the rival's entry over one second. Zoom doubles the map's scale around that entry,
 * and StartTargetEffect puts a marker on it. Zoom and StartTargetEffect read mAddress, so
 * SetAddress has to run before them. DefaultPos cancels the repeat and the tweens, then restores
 * the position and scale saved in Awake.
 */
using UnityEngine;
using System.Collections;

//**---------------------------------------------
//** OnlineJapan.cs
//** 対戦相手を探す時の日本地図クラス
//**---------------------------------------------

public class OnlineJapan : MonoBehaviour
{
	[SerializeField]
	Transform map;							//動かす地図

	[SerializeField]
	Vector3[] addressPos;					//都道府県ごとの地図上の位置（OnlineUserData.AddressList順）

	[SerializeField]
	GameObject targetEffect;				//相手の場所の目印

	public ParticleSystem fadeEffect;		//画面を切り替える時のエフェクト

	Vector3 mDefaultPos;					//地図の最初の位置
	Vector3 mDefaultScale;					//地図の最初の大きさ
	int mAddress;							//相手の出身地

	void Awake ()
	{
		mDefaultPos = map.localPosition;
		mDefaultScale = map.localScale;
	}

	//最初の位置に戻す
	public void DefaultPos ()
	{
		// The repeat is cancelled before the tweens stop, so no new random glide can start after
		// the reset.
		CancelInvoke ("RandomMove");
		iTween.Stop (map.gameObject);
		map.localPosition = mDefaultPos;
		map.localScale = mDefaultScale;
		targetEffect.SetActive (false);
	}

	//相手を探している間、地図をランダムに動かす
	public void RandomStart ()
	{
		InvokeRepeating ("RandomMove", 0.0f, 0.5f);
	}

	void RandomMove ()
	{
		// The integer Random.Range excludes its upper bound, so any index of addressPos can come
		// up and none past it.
		MoveTo (UnityEngine.Random.Range (0, addressPos.Length), 0.5f);
	}

	//相手の出身地へ動かす
	public void SetAddress (int _address)
	{
		CancelInvoke ("RandomMove");
		// An address outside the table (an old or unknown entry) shows the first one.
		mAddress = (_address < addressPos.Length) ? _address : 0;
		MoveTo (mAddress, 1.0f);
	}

	// The map moves so that the prefecture comes to the centre.
	void MoveTo (int _address, float _time)
	{
		// The offsets are negated and multiplied by the current scale so the chosen point lands at
		// the origin. For example, (100, 50) at scale 1 moves the map to (-100, -50).
		iTween.MoveTo (map.gameObject, iTween.Hash ("x", -addressPos [_address].x * map.localScale.x,
		                                            "y", -addressPos [_address].y * map.localScale.y,
		                                            "time", _time,
		                                            "islocal", true,
		                                            "easetype", iTween.EaseType.easeOutQuad
		                                            ));
	}

	//相手の出身地に寄る
	public void Zoom ()
	{
		iTween.ScaleTo (map.gameObject, iTween.Hash ("x", mDefaultScale.x * 2.0f,
		                                             "y", mDefaultScale.y * 2.0f,
		                                             "time", 1.0f,
		                                             "islocal", true,
		                                             "easetype", iTween.EaseType.easeOutQuad
		                                             ));
		// This uses twice the default scale, not the current scale, because the scale tween above
		// has only just begun. Otherwise the map would end off centre.
		iTween.MoveTo (map.gameObject, iTween.Hash ("x", -addressPos [mAddress].x * mDefaultScale.x * 2.0f,
		                                            "y", -addressPos [mAddress].y * mDefaultScale.y * 2.0f,
		                                            "time", 1.0f,
		                                            "islocal", true,
		                                            "easetype", iTween.EaseType.easeOutQuad
		                                            ));
	}

	//目印を出す
	public void StartTargetEffect ()
	{
		targetEffect.transform.localPosition = new Vector3 (addressPos [mAddress].x, addressPos [mAddress].y, targetEffect.transform.localPosition.z);
		targetEffect.SetActive (true);
	}

	//切り替えのエフェクトを出す
	public void StartFadeEffect ()
	{
		fadeEffect.gameObject.SetActive (true);
		fadeEffect.Play ();
	}
}
