/*
 * Plays background music and sound effects through one object that persists across scene loads.
 * Awake reads the on/off flags from PlayerPrefs, allocates one GameObject slot per enum value and
 * starts a coroutine that loads every clip by name from Resources. Each play call creates a child
 * GameObject with an AudioSource for its index the first time, then reuses it, and fills in the
 * clip if it was still missing. Update works through a fixed pool of delayed play or stop entries,
 * counting each wait down by frame time. The flag setters save to PlayerPrefs at once, and a zero
 * flag makes play calls return before doing anything.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : SingletonCustom<AudioManager> {
	/// <summary>
	/// 音楽再生リスト種別
	/// </summary>
	public enum AUDIO_TYPE {
		SE = 0,
		BGM,
		NONE,
		MAX
	}
	/// <summary>
	/// 再生中リスト
	/// </summary>
	private struct tagPlayList {
		public AUDIO_TYPE mType;			// 種別
		public SE_INDEX mSeIndex;			// SE列挙型インデックス
		public BGM_INDEX mBgmIndex;			// BGM列挙型インデックス
		public bool mActive;				// 有効フラグ（true：オン）
		/// <summary>
		/// Update subtracts Time.deltaTime from this each frame and fires the entry once it reaches
		/// zero or below.
		/// </summary>
		public float mWaitTime;				// 音楽停止までの待機時間
		public bool mLoopFlg;				// ループフラグ（true：ループ）
		/// <summary>
		/// Passed to AudioSource.time as the start offset in seconds.
		/// </summary>
		public float mSetTime;				// 音楽の再生開始まで待機させる時間（デフォルト0.0秒）
		public float mVolume;				// ボリューム値
		/// <summary>
		/// マスタ作成
		/// </summary>
		/// <param name="_type"></param>
		public tagPlayList(AUDIO_TYPE _type) {
			// Resets every field so the slot reads as empty, with both indices set to MAX_NUM, the
			// out-of-range value the play and stop methods reject.
			mType		= AUDIO_TYPE.NONE;
			mSeIndex	= SE_INDEX.MAX_NUM;
			mBgmIndex	= BGM_INDEX.MAX_NUM;
			mActive		= true;
			mWaitTime	= 0.0f;
			mLoopFlg	= false;
			mSetTime	= 0.0f;
			mVolume		= 0.0f;
		}
		/// <summary>
		/// SE情報作成
		/// </summary>
		/// <param name="_active"></param>
		/// <param name="_waitTime"></param>
		public void tagSePlayList(SE_INDEX _index,
								  bool _active	 = true,
								  float _waitTime = 0f,
								  bool _loop	 = false,
								  float _setTime = 0f,
								  float _volume  = 1f) {
			// Fills a slot as an SE entry; with _active false, the entry stops that sound when its
			// wait runs out instead of playing it.
			mType = AUDIO_TYPE.SE;
			mSeIndex = _index;
			mActive = _active;
			mWaitTime = _waitTime;
			mLoopFlg = _loop;
			mSetTime = _setTime;
			mVolume = _volume;
		}
		/// <summary>
		/// BGM情報作成
		/// </summary>
		/// <param name="_Index"></param>
		/// <param name="_active"></param>
		/// <param name="_waitTime"></param>
		public void tagBgmPlayList(BGM_INDEX _index,
								   bool _active     = true,
								   float _waitTime  = 0f,
								   bool _loop		= false,
								   float _setTime	= 0f,
								   float _volume	= 1f) {
			// Same as the SE version but for BGM; the SE index keeps whatever value the slot held
			// before.
			mType = AUDIO_TYPE.BGM;
			mBgmIndex = _index;
			mActive = _active;
			mWaitTime = _waitTime;
			mLoopFlg = _loop;
			mSetTime = _setTime;
			mVolume = _volume;
		}
	}
	/// <summary>
	/// 再生リスト更新用バッファ数
	/// </summary>
	private int AUDIO_LIST_NUM = 100;
	/// <summary>
	/// プレファレンスBGMフラグ
	/// </summary>
	public const string PREF_BGM_FLG = "PREF_BGM_FLG";
	/// <summary>
	/// プレファレンスSEフラグ
	/// </summary>
	public const string PREF_SE_FLG = "PREF_SE_FLG";
	/// <summary>
	/// BGM読込リスト
	/// </summary>
	private AudioClip[] mBgmResources;
	/// <summary>
	/// SE読込リスト
	/// </summary>
	private AudioClip[] mSeResources;
	/// <summary>
	/// BGMフラグ
	/// </summary>
	private int mBgmFlg;
	/// <summary>
	/// SEフラグ
	/// </summary>
	private int mSeFlg;

	// BGM
	private GameObject[] mBgmObjs;
	// SE
	private GameObject[] mSeObjs;
	/// <summary>
	///  Bgmファイル
	/// </summary>
	[SerializeField, Header("BGMファイル")]
	private string[] arrayBgmName;
	/// <summary>
	///  Seファイル
	/// </summary>
	[SerializeField, Header("SEファイル")]
	private string[] arraySeName;

	/// <summary>
	/// 再生リスト
	/// </summary>
	private tagPlayList[] mTagPlayLists;

	public void Awake ()
	{
		// Keeps the manager and its child AudioSource objects alive across scene changes.
		DontDestroyOnLoad (this.gameObject);
		IsLoadResource = false;
		// A default of 1 means both BGM and SE are on when no preference has been saved yet.
		mSeFlg			= PlayerPrefs.GetInt (PREF_SE_FLG, 1);
		mBgmFlg			= PlayerPrefs.GetInt (PREF_BGM_FLG, 1);
		mTagPlayLists	= new tagPlayList[AUDIO_LIST_NUM];
		for (int i = 0; i < AUDIO_LIST_NUM; i++) {
			mTagPlayLists[i] = new tagPlayList(AUDIO_TYPE.NONE);
		}
		// The object slots are sized by enum count, while the clip arrays below are sized by the
		// inspector name lists.
		mBgmObjs			= new GameObject[(int)BGM_INDEX.MAX_NUM];
		mSeObjs				= new GameObject[(int)SE_INDEX.MAX_NUM];
		// Clips are looked up by enum value, so the inspector name lists must follow enum order;
		// an enum value past a list's length makes a play call throw IndexOutOfRangeException.
		mBgmResources = new AudioClip[arrayBgmName.Length];
		mSeResources = new AudioClip[arraySeName.Length];
		// IsLoadResource stays false until this coroutine finishes. A Play call made before then
		// assigns a null clip, which each later Play call fills in while it is still missing.
		StartCoroutine(_Load());
	}

	/// <summary>
    /// サウンドデータの先読みをコルーチンで実施。
    /// </summary>
    /// <returns>The load.</returns>
	private IEnumerator _Load()
    {
        // Loads all BGM clips first, then all SE clips, one request at a time, polling once per
        // frame until each finishes; slots that already hold a clip are skipped.
        for (int i = 0; i < mBgmResources.Length; i++)
        {
            if (mBgmResources[i] == null)
            {
                ResourceRequest resReq = Resources.LoadAsync<AudioClip>(arrayBgmName[i]);
                while (resReq.isDone == false)
                {
					yield return new WaitForEndOfFrame();
                }
                // The cast gives null when the name matches no AudioClip, and the slot then stays
                // null for good.
                mBgmResources[i] = resReq.asset as AudioClip;
            }
        }
        for (int i = 0; i < mSeResources.Length; i++)
        {
            if (mSeResources[i] == null)
            {
                ResourceRequest resReq = Resources.LoadAsync<AudioClip>(arraySeName[i]);

                while (resReq.isDone == false)
                {
                    yield return new WaitForEndOfFrame();
                }
                mSeResources[i] = resReq.asset as AudioClip;
            }
        }
        IsLoadResource = true;
    }
		

    /// <summary>
	/// 読み込み完了フラグ
    /// </summary>
	public bool IsLoadResource { get; set; }

	// Update is called once per frame
	public void Update () {
		// 再生リスト更新
		for (int i = 0; i < AUDIO_LIST_NUM; i++) {
			// Scans all 100 slots every frame, since free slots are marked NONE rather than
			// removed.
			if (mTagPlayLists[i].mType != AUDIO_TYPE.NONE) {
				// For example, an entry with a wait of 0.5 fires after about 30 frames at 60 fps;
				// a wait of 0 fires on the next Update.
				mTagPlayLists[i].mWaitTime -= Time.deltaTime;
				if (mTagPlayLists[i].mWaitTime <= 0.0f) {
					// 再生
					switch(mTagPlayLists[i].mType) {
					case AUDIO_TYPE.SE:
						if(mTagPlayLists[i].mActive) {
							// No pitch is passed, so SePlay resets the pitch to 1.
							SePlay(mTagPlayLists[i].mSeIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume);
						} else {
							SeStop(mTagPlayLists[i].mSeIndex);
						}
						break;
					case AUDIO_TYPE.BGM:
						if(mTagPlayLists[i].mActive) {
							BgmPlay(mTagPlayLists[i].mBgmIndex, mTagPlayLists[i].mLoopFlg, mTagPlayLists[i].mSetTime, mTagPlayLists[i].mVolume);
						} else {
							BgmStop(mTagPlayLists[i].mBgmIndex);
						}
						break;
					}
					// 削除
					mTagPlayLists[i].mWaitTime = 0.0f;
					mTagPlayLists[i].mType = AUDIO_TYPE.NONE;
				}
			}
		}
	}

	/// <summary>
	/// BGM再生
	/// </summary>
	/// <param name="_bgmIndex"></param>
	/// <param name="_loop"></param>
	/// <param name="_setTime"></param>
	/// <param name="_volume"></param>
	public void BgmPlay(BGM_INDEX _bgmIndex,
						bool _loop = false,
						float _setTime = 0.0f,
						float _volume = 1.0f,
						float _pitch = 1.0f) {
		// With BGM off, no object is created and nothing plays.
		if (mBgmFlg == 0) return;
		// Unity's overloaded bool test on objects treats both a null and a destroyed GameObject as
		// false, so either case rebuilds the slot.
		if (mBgmObjs[(int)_bgmIndex] == false) {
			mBgmObjs[(int)_bgmIndex] = new GameObject(_bgmIndex.ToString());
			mBgmObjs[(int)_bgmIndex].transform.parent = this.transform;
			mBgmObjs[(int)_bgmIndex].AddComponent<AudioSource>();
			mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().clip = mBgmResources[(int)_bgmIndex];
		}
		if (_bgmIndex < BGM_INDEX.MAX_NUM) {
			// Covers objects created before the load coroutine finished, which were given a null
			// clip.
			if (mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().clip == null) {
				mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().clip = mBgmResources[(int)_bgmIndex];
			}
			// The offset is set before Play, so playback starts at _setTime rather than at 0.
			mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().time = _setTime;
			mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource >().volume = _volume;
			mBgmObjs[(int) _bgmIndex].GetComponent<AudioSource>().Play();
			mBgmObjs[(int) _bgmIndex].GetComponent<AudioSource>().loop = _loop;
		}
		else {
			Debug.Log("Over Index");
		}
	}
	/// <summary>
	/// エリアBGMの再生
	/// </summary>
	/// <param name="_bgmIndex"></param>
	/// <param name="_loop"></param>
	/// <param name="_setTime"></param>
	/// <param name="_volume"></param>
	public void AreaBgmPlay(int _areaNo,
						bool _loop = false,
						float _setTime = 0.0f,
						float _volume = 1.0f,
						float _pitch = 1.0f) {

		// Works like BgmPlay, but takes the BGM enum value as a plain number; for example, area 3
		// plays MAIN_3.
		Debug.Log("area_bgm_lay");
		/// BGM再生フラグがfalseの時は戻る
		if (mBgmFlg == 0) return;
		
		/// 設定されていないエリアBGMは設定する
		if (!mBgmObjs[_areaNo]) {
			// Names the object after the enum member for that number, via Enum.ToObject.
			mBgmObjs[_areaNo]						= new GameObject(((BGM_INDEX)System.Enum.ToObject(typeof(BGM_INDEX), _areaNo)).ToString());
			mBgmObjs[_areaNo].transform.parent		= this.transform;
			mBgmObjs[_areaNo].AddComponent<AudioSource>();
			mBgmObjs[_areaNo].GetComponent<AudioSource>().clip = mBgmResources[_areaNo];
		}
		
		/// エリアBGMの再生処理
		if (_areaNo < (int)BGM_INDEX.MAX_NUM) {
			if (mBgmObjs[_areaNo].GetComponent<AudioSource>().clip == null) {
				mBgmObjs[_areaNo].GetComponent<AudioSource>().clip = mBgmResources[_areaNo];
			}
			mBgmObjs[_areaNo].GetComponent<AudioSource>().time = _setTime;
			mBgmObjs[_areaNo].GetComponent<AudioSource>().volume = _volume;
			mBgmObjs[_areaNo].GetComponent<AudioSource>().Play();
			mBgmObjs[_areaNo].GetComponent<AudioSource>().loop = _loop;
		} else {
			Debug.Log("Over Index");
		}

	}
	public void AreaBgmStop(int _areaNo, bool _fade = false) {

		// Does nothing when the area's object has never been created.
		if (mBgmObjs[_areaNo]) {
			if (!_fade) {
				mBgmObjs [_areaNo].GetComponent<AudioSource> ().Stop ();
			} else {
				// The fade callbacks read this shared field, so a second fade started before the
				// first ends sends both sets of callbacks to the newer area.
				selectBgmNo = _areaNo;
				// iTween moves the volume from its current value to 0 over 1 second, linearly,
				// calling SetBgmFade on each update and CompleteFadeBgm at the end; it finds both
				// by name on this GameObject.
				iTween.ValueTo(this.gameObject,iTween.Hash(
					"from", mBgmObjs[_areaNo].GetComponent<AudioSource>().volume,
					"to", 0.0f,
					"time", 1.0f,
					"easetype", iTween.EaseType.linear,
					"onupdate", "SetBgmFade",
					"oncomplete", "CompleteFadeBgm"
				));
			}
		}
	}

	int selectBgmNo;
	void SetBgmFade(float _value) {
		mBgmObjs [selectBgmNo].GetComponent<AudioSource> ().volume = _value;
	}
	void CompleteFadeBgm() {
		// The volume stays at 0 after the fade; the next AreaBgmPlay or BgmPlay call sets it again
		// from its _volume argument.
		mBgmObjs [selectBgmNo].GetComponent<AudioSource> ().Stop ();
	}
		


	/// <summary>
	/// SE再生
	/// </summary>
	/// <param name="_seIndex"></param>
	/// <param name="_loop"></param>
	/// <param name="_setTime"></param>
	/// <param name="_volume"></param>
	public void SePlay(SE_INDEX _seIndex,
					   bool _loop = false,
					   float _setTime = 0.0f,
					   float _volume = 1.0f,
					   float _pitch = 1.0f) {
		// With SE off, no object is created and nothing plays.
		if (mSeFlg == 0) return;
		if (mSeObjs[(int)_seIndex] == false) {
			mSeObjs[(int)_seIndex] = new GameObject(_seIndex.ToString());
			mSeObjs[(int)_seIndex].transform.parent = this.transform;
			mSeObjs[(int)_seIndex].AddComponent<AudioSource>();
			mSeObjs[(int)_seIndex].GetComponent<AudioSource>().clip = mSeResources[(int)_seIndex];
		}
		if (_seIndex < SE_INDEX.MAX_NUM) {
			if (mSeObjs[(int)_seIndex].GetComponent<AudioSource>().clip == null) {
				mSeObjs[(int)_seIndex].GetComponent<AudioSource>().clip = mSeResources[(int)_seIndex];
			}
			mSeObjs[(int)_seIndex].GetComponent<AudioSource>().time = _setTime;
			mSeObjs[(int)_seIndex].GetComponent<AudioSource>().volume = _volume;
			// Pitch is set on every call, so a change made by ChangeSePitch lasts only until the
			// next SePlay, which resets it to 1 unless a pitch is passed.
			mSeObjs[(int)_seIndex].GetComponent<AudioSource>().pitch = _pitch;
			// PlayOneShot lets several plays of the same clip on this source overlap; SeStop cuts
			// all of them at once.
			mSeObjs[(int)_seIndex].GetComponent<AudioSource>().PlayOneShot(mSeObjs[(int)_seIndex].GetComponent<AudioSource>().clip);
			mSeObjs[(int)_seIndex].GetComponent<AudioSource>().loop = _loop;
		}
		else {
			Debug.Log("Over Index");
		}
	}

	/// <summary>
	/// BGM停止
	/// </summary>
	/// <param name="_bgmIndex"></param>
	public void BgmStop(BGM_INDEX _bgmIndex = BGM_INDEX.MAX_NUM,bool _fade = false) {
		// The default value MAX_NUM means stop every BGM object that exists; slots never created
		// are skipped.
		if (_bgmIndex == BGM_INDEX.MAX_NUM) {
			for (int i = 0; i < mBgmObjs.Length; i++) {
				if (mBgmObjs[i]) {
					mBgmObjs[i].GetComponent<AudioSource>().Stop();
				}
			}
			return;
		}
		// A single index stops only that source, and does nothing if its object was never made.
		if (_bgmIndex < BGM_INDEX.MAX_NUM) {
			if (mBgmObjs[(int)_bgmIndex]) {
				mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().Stop();
			}
		}
		else {
			Debug.Log("Over Index");
		}
	}

	/// <summary>
	/// SE停止
	/// </summary>
	/// <param name="_seIndex"></param>
	public void SeStop(SE_INDEX _seIndex) {
		if (_seIndex < SE_INDEX.MAX_NUM) {
			if (mSeObjs[(int)_seIndex]) {
				mSeObjs[(int)_seIndex].GetComponent<AudioSource>().Stop();
			}
		} else {
			Debug.Log("Over Index");
		}
	}

	/// <summary>
	/// BGM再生中かどうか取得
	/// </summary>
	/// <param name="_bgmIndex"></param>
	/// <returns></returns>
	public bool IsBgmPlaying(BGM_INDEX _bgmIndex) {
		// Returns false for an index whose object has not been created yet, without logging.
		if (_bgmIndex < BGM_INDEX.MAX_NUM) {
			if (!mBgmObjs[(int)_bgmIndex]) return false;
			return mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().isPlaying;
		} else {
			Debug.Log("Over Index");
			return false;
		}
	}

	/// <summary>
	/// SE再生中かどうか取得
	/// </summary>
	/// <param name="_seIndex"></param>
	/// <returns></returns>
	public bool IsSePlaying(SE_INDEX _seIndex) {
		if (_seIndex < SE_INDEX.MAX_NUM) {
			if (!mSeObjs[(int)_seIndex]) return false;
			return mSeObjs[(int)_seIndex].GetComponent<AudioSource>().isPlaying;
		}
		else {
			Debug.Log("Over Index");
			return false;
		}
	}

	/// <summary>
	/// 音楽再生フラグ
	/// </summary>
	/// <param name="_flg"></param>
	public void SetSoundFlg(bool _flg) {
		// Sets both flags and saves each one, so PlayerPrefs.Save runs twice.
		SetBgmFlg(_flg);
		SetSeFlg(_flg);
	}
	/// <summary>
	/// サウンドフラグ
	/// </summary>
	/// <returns></returns>
	public bool IsSound() {
		// Reads only the BGM flag; the SE flag does not affect the result.
		return IsBgmFlg();
	}
	public void SetBgmFlg(bool _flg) {
		// Stored as 1 or 0 and saved at once; sources already playing keep playing, because only
		// later play calls check the flag.
		mBgmFlg = _flg == true ? 1 : 0;
		PlayerPrefs.SetInt(PREF_BGM_FLG, mBgmFlg);
		PlayerPrefs.Save();
	}
	public void SetSeFlg(bool _flg) {
		mSeFlg = _flg == true ? 1 : 0;
		PlayerPrefs.SetInt(PREF_SE_FLG, mSeFlg);
		PlayerPrefs.Save();
	}
	public bool IsBgmFlg() {
		return (mBgmFlg == 1 ? true : false);
	}
	public bool IsSeFlg() {
		return (mSeFlg == 1 ? true : false);
	}
	public void ReverseBgmFlg() {
		// Flips 0 to 1 and 1 to 0, then saves, so two calls in a row return to the starting state.
		mBgmFlg = mBgmFlg == 0 ? 1 : 0;
		PlayerPrefs.SetInt(PREF_BGM_FLG, mBgmFlg);
		PlayerPrefs.Save();
	}
	public void ReverseSeFlg() {
		mSeFlg = mSeFlg == 0 ? 1 : 0;
		PlayerPrefs.SetInt(PREF_SE_FLG, mSeFlg);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// BGMピッチ変更
	/// </summary>
	/// <param name="_bgmIndex"></param>
	/// <param name="_pitch"></param>
	public void ChangeBgmPitch(
		BGM_INDEX _bgmIndex,
		float _pitch
	) {
		// BgmPlay never sets pitch, so a value set here stays on the source through later BgmPlay
		// calls.
		if (_bgmIndex < BGM_INDEX.MAX_NUM) {
			if (mBgmObjs[(int)_bgmIndex]) {
				mBgmObjs[(int)_bgmIndex].GetComponent<AudioSource>().pitch = _pitch;
			}
		}
		else {
			Debug.Log("Over Index");
		}
	}


	/// <summary>
	/// SEピッチ変更
	/// </summary>
	/// <param name="_seIndex"></param>
	/// <param name="_pitch"></param>
	public void ChangeSePitch(
		SE_INDEX _seIndex,
		float _pitch
	) {
		if (_seIndex < SE_INDEX.MAX_NUM) {
			// Only an existing object is changed; a later SePlay overwrites this pitch with its
			// own _pitch argument.
			if (mSeObjs[(int)_seIndex]) {
				mSeObjs[(int)_seIndex].GetComponent<AudioSource>().pitch = _pitch;
			}
		}
		else {
			Debug.Log("Over Index");
		}
	}

	/// <summary>
	/// エリアBGMのボリューム変更
	/// </summary>
	/// <param name="_areaNo"></param>
	/// <param name="_volume"></param>
	public void ChangeAreaBgmVolume(int _areaNo, float _volume) {
		// The next AreaBgmPlay replaces this volume with its _volume argument.
		if (mBgmObjs[_areaNo]) {
			mBgmObjs[_areaNo].GetComponent<AudioSource>().volume = _volume;
		}
	}

	/// <summary>
	/// BGM列挙型
	/// </summary>
	public enum BGM_INDEX {
		/// <summary>
		/// Values 0 to 11 double as area numbers for the Area methods; MAX_NUM, which is 16, sizes
		/// the BGM slot array and serves as the stop-all or out-of-range value.
		/// </summary>
		MAIN_0 = 0,			// インターナショナルＧＣ     
		MAIN_1 = 1,			// ウエストヒルゴルフクラブ   
		MAIN_2 = 2,			// シーサイドゴルフクラブ     
		MAIN_3 = 3,			// ゴールドラッシュＧＣ       
		MAIN_4 = 4,			// グラスブルースキー場       
		MAIN_5 = 5,			// すごいでっかい氷柱         
		MAIN_6 = 6,			// 恐怖の断層                 
		MAIN_7 = 7,			// 噴火口グレートファイヤー   
		MAIN_8 = 8,			// 中世のお城　　　　         
		MAIN_9 = 9,			// 子供部屋　　　　           
		MAIN_10 = 10,		// バミューダトライアングル   
		MAIN_11 = 11,		// パウダーアイスＧＣ         
		MENU = 12,			// メニュー画面
		ONLINE_MENU = 13,	// オンラインメニュー画面
		RESULT = 14,		// 結果画面
		EDIT = 15,			// エディット画面
		MAX_NUM				// 列挙型の数
	}

	/// <summary>
	/// SE列挙型
	/// </summary>
	public enum SE_INDEX {
		/// <summary>
		/// MAX_NUM sizes the SE slot array and is the index an empty play-list slot holds.
		/// </summary>
		BUTTON_COMMON = 0, //ボタンキューン
		SHOT,	//打球
		CUP_IN, //カップイン
		WATER_HIT, //水ポチャ
		SAND_HIT, //サンドショット
		OB, //OB音
		APPLAUSE, //表彰台でなる拍手
		CHEER, //大会で優勝した時の会場の反応
		DISCOURAGEMENT, //大会で落ち込む
		CLASH, //ゴルフクラブ、ボールをぶつけたときのカーン音
		HOLE_END, 	//途中の処理が終わった時の音、OP,ED,1G~8Gまで共通
		FINAL_HOLE_END, 	//最終ホールでの処理が終わった時の音、9G,10G
		SHOT_NICE, //飛距離がいい時の音「ナイス」
		SHOT_BAD, //飛距離が普通の時の音「あ～」
		SHOT_DUFF,	//飛距離が危ない時の音
		TITLE_CALL, //タイトル画面真ん中から出てくる音
		TITLE_CAR, //タイトル画面で右下の車の音
		ONLINE_WIN, //オンラインで勝った時
		ONLINE_LOSE, //オンラインで負けた時
		ONLINE_VS, //「パンッ、イェーイ・・」
		ONLINE_EFFECT1, //選んだコースのエフェクト
		ONLINE_EFFECT2, //自身が出したクレーのエフェクト、クレーをぶつける時のエフェクト
		ONLINE_TARGET1, //選んだコースのキャラ
		ONLINE_TARGET2, //相手が出したクレーのキャラ
		ONLINE_ACCESSS, //オンラインを開始したいに回線に接続した時の音
		ENV_AREA_1, //区間ごとの自然音
		ENV_AREA_2, //区間ごとの自然音
		ENV_AREA_3, //区間ごとの自然音
		ENV_AREA_4, //区間ごとの自然音
		ENV_AREA_5, //区間ごとの自然音
		ENV_AREA_6, //区間ごとの自然音
		ENV_AREA_7, //区間ごとの自然音
		ENV_AREA_8, //区間ごとの自然音
		ENV_AREA_10, //区間ごとの自然音
		GACHA_OPEN_0,	//ガチャ演出の音（太鼓とか）
		GACHA_OPEN_1,	//ガチャ演出の音（演出する感じの音）
		GACHA_RESULT,	//ガチャの結果が出るときの音
		SCROLL_CURSOR,	//プルダウンなどをスクロールする時の音（ボタンキューンみたいなもの）
		POINT_GET,		//リザルト画面でポイントが動くときの音
		MAX_NUM			//列挙型の数
	}
}
