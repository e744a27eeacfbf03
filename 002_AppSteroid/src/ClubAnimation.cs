/*
 * Shows a club swing and hit effect for each player slot. Play creates or reuses one club object
 * per slot, resets its child renderers to opaque white, offsets and tilts it, tweens its rotation
 * and spawns a hit particle effect. After 0.5 s a coroutine sets that slot's fade flag, and Update
 * then fades the club out and deactivates it. OnEnable deactivates any clubs still held and clears
 * the slot references and flags. penEffectObj holds only the latest effect, and the destroy
 * coroutine removes whatever it refers to when its 1 s wait ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ClubAnimation : SingletonCustom<ClubAnimation> {
	[SerializeField]
	private ClubListManager clubListManager = null;
	[SerializeField]
	private ParticleSystem penHitEffect = null;

	private GameObject penEffectObj = null;
	/// <summary>
	/// One club per player slot, indexed by _playerNo, so _playerNo must be below MAX_PLAYER_NUM.
	/// </summary>
	private GameObject[] penObj = new GameObject[GameDataParams.MAX_PLAYER_NUM];

	private bool[] penInvisibleFlg = new bool[GameDataParams.MAX_PLAYER_NUM];

	void OnEnable(){
		for (int i = 0; i < penObj.Length; i++) {
			if(penObj[i] != null){
				penObj[i].gameObject.SetActive(false);
				penObj[i] = null;
			}
		}
		if(penEffectObj != null){
			penEffectObj = null;
		}

		for (int i = 0; i < penInvisibleFlg.Length; i++) {
			penInvisibleFlg[i] = false;
		}
	}

	void Update () {
		for (int i = 0; i < penObj.Length; i++) {
			if(penInvisibleFlg[i] && penObj[i] != null){
				foreach (Transform ballTransform in penObj[i].transform) {
					// Alpha drops by 0.08 each frame, so from 1 it reaches zero after 13 frames (1
					// / 0.08 = 12.5); the whole club is deactivated as soon as any child reaches
					// zero.
					ballTransform.GetComponent<Renderer>().material.color -= new Color (0f, 0f, 0f, 0.08f);
					if (ballTransform.GetComponent<Renderer>().material.color.a <= 0f) {
						penObj[i].gameObject.SetActive(false);
						penInvisibleFlg[i] = false;
					}
				}
			}
		}
	}

	public void Play(int _playerNo, Vector3 _position, Vector3 _dir){
		// In single play the save data is read with -1 instead of the player number.
		Play(_playerNo, GameSaveData.GetSelectClubNo((GameSaveData.IsSinglePlay() == false)? _playerNo : -1) , GameSaveData.GetSelectClubColor((GameSaveData.IsSinglePlay() == false)? _playerNo : -1), _position, _dir);
	}

	public void Play(int _playerNo, int _clubNo, GameSaveData.CLUB_COLOR_TYPE _color, Vector3 _position, Vector3 _dir){
		CalcManager.mCalcInt = 0;
		// The club sits 0.5 above the given point; the same amount is taken off again below so the
		// effect spawns at the original height.
		_position.y += 0.5f;
		if(penObj[_playerNo] == null){
			penObj[_playerNo] = clubListManager.InstantiateObj<GameObject>(_clubNo ,_position ,Quaternion.identity);
			penObj[_playerNo].GetComponent<ClubScript>().ChangeColor((int)_color);
			penObj[_playerNo].transform.parent = this.transform;
		}else{
			penObj[_playerNo].transform.SetPosition(_position.x, _position.y, _position.z);
		}

		foreach (Transform penTransform in penObj[_playerNo].transform) {
			penTransform.GetComponent<Renderer>().material.color = new Color (1f, 1f, 1f, 1f);
		}

		// Moves the club 0.4 units back against the swing direction on the x and z axes only.
		penObj[_playerNo].transform.AddLocalPosition(_dir.x * -0.4f, 0f, _dir.z * -0.4f);
		penObj[_playerNo].transform.rotation = Quaternion.LookRotation(_dir);
		penObj[_playerNo].transform.SetLocalEulerAnglesX(30.0f);
		penObj[_playerNo].gameObject.SetActive(true);

		iTween.RotateTo(penObj[_playerNo],
		                iTween.Hash(
							iTween.PARAM_LIST.X, -30f,
							iTween.PARAM_LIST.TIME, 0.2f,
							iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
						)
		);


		_position.y += -0.5f;
		penEffectObj = Instantiate(penHitEffect.gameObject, _position, Quaternion.identity) as GameObject;
		penEffectObj.transform.parent = this.transform;
		penEffectObj.GetComponent<ParticleSystem>().Play();

		// If the slot is already fading, no second fade coroutine is started.
		if(!penInvisibleFlg[_playerNo]){
			StartCoroutine(InvisiblePenObject(_playerNo, 0.5f));
		}

		StartCoroutine(DestroyEffectObject(1.0f));
	}

	private IEnumerator InvisiblePenObject(int _no, float _waitTime = 0){
		yield return new WaitForSeconds (_waitTime);
		penInvisibleFlg[_no] = true;
	}

	private IEnumerator DestroyEffectObject(float _waitTime = 0){
		yield return new WaitForSeconds (_waitTime);
		Destroy(penEffectObj);
	}
}
