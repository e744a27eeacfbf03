/*
 * Shows and hides one character sprite with a face overlay, using iTween for alpha and movement
 * and building every sprite name from a two-digit character number. Show picks the character,
 * colours, sprites, position and scale. The normal face then blinks through a coroutine, while any
 * other face gets a fixed special sprite. The effect for that face appears at once, or only when a
 * fade-in completes. ShowEffect uses up the exclamation count, so SetExclamationNum must be called
 * before the effect appears.
 */
using UnityEngine;
using System.Collections;

public class CaddieManager : SingletonCustom<CaddieManager>
{
	// === 定数・構造体定義 ===
	public enum FaceType
	{
		SP_0,
		SP_1,
		SP_2,
		SP_3,
		SP_4,
		SP_5,
		NORMAL,
		MAX,
	};
	enum Status
	{
		Close,
		HalfClose,
		Open,
	};
	#region ===変数===
	#region -publicフィールドセレクタ-
	[SerializeField]
	private tk2dSprite caddieSprite;
	[SerializeField]
	private tk2dSprite faceSprite;
	[SerializeField]
	private GameObject shineEffect;
	[SerializeField]
	private GameObject exclamationEffect;
	[SerializeField]
	private GameObject[] exclamationSprite;
	[SerializeField]
	private GameObject foggyEffect;
	#endregion
	#region -privateフィールドセレクタ-
	private FaceType faceType = FaceType.NORMAL;

	/// <summary>
	/// Padded to two digits in every sprite name, so 1 gives "cady_body_01".
	/// </summary>
	private int charaType = 0;
	/// <summary>
	/// Used in place of character 2; SetRandomChara sets it to 0 or 1.
	/// </summary>
	private int randomChara = 0;
	/// <summary>
	/// Marks shown by the next SP_1 effect; kept in 1 to 3 and reset to 1 after each use.
	/// </summary>
	private int exclamationNum = 1;
	private float scale = 1.0f;
	/// <summary>
	/// A blink lasts timeBlink plus a random offset within plus or minus fluctuation, and
	/// halfOpenRate is the share of it spent half closed. A blink is armed when a random value
	/// exceeds threshold, and interval is the wait in seconds between checks.
	/// </summary>
	private float timeBlink = 0.15f;
	private float halfOpenRate = 0.05f;
	private float fluctuation = 0.05f;
	private float threshold = 0.3f;
	private float interval = 2;

	private bool isBlink = false;
	private float fluctTime = 0;
	private Status eyeStatus = Status.Open;
	#endregion
	#endregion

	#region  ===メソッド===
	#region -MonoBehaviourフィールドセレクタ-
	/// <summary>
	/// 一度起動させて、アニメーションを登録させる。
	/// </summary>
	void Start()
	{
		// The body starts hidden and only Show activates it.
		caddieSprite.gameObject.SetActive(false);
	}
	#endregion

	#region -publicフィールドセレクタ-
	public void Show(int _charaType, Vector3 _pos, FaceType _faceType = FaceType.NORMAL, float _scale = 1.0f, bool _isFade = false, float _fadeTime = 0.5f)
	{
		faceType = _faceType;
		scale = _scale;
		charaType = _charaType;
		// Character 2 means the value last drawn by SetRandomChara, which is 0 before any draw.
		if (charaType == 2)
		{
			charaType = randomChara;
		}
		
		if (_isFade)
		{
			caddieSprite.color = new Color(1, 1, 1, 0);
			faceSprite.color = new Color(1, 1, 1, 0);

			// Stopping tweens on this object first keeps an earlier fade from writing alpha over
			// this one.
			iTween.Stop(gameObject);
			// The face effect waits for CompleteFadeIn, so it appears only once the sprites are
			// fully opaque.
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
					"from", 0.0f,
					"to", 1.0f,
					"time", _fadeTime,
					"easetype", iTween.EaseType.linear,
					"onupdate", "SetFadeAlpha",
					"oncomplete", "CompleteFadeIn"
				)
			);
		}
		else
		{
			caddieSprite.color = new Color(1, 1, 1, 1);
			faceSprite.color = new Color(1, 1, 1, 1);
			ShowEffect(_faceType);
		}

		caddieSprite.SetSprite("cady_body_" + charaType.ToString().PadLeft(2, '0'));
		caddieSprite.transform.position = _pos;

		//フェイススプライト位置合わせ
		if (charaType == 0)
		{
			// Only characters 0 and 1 get a face offset; any other number leaves the face where it
			// last was.
			faceSprite.transform.SetLocalPosition(42.4f, 20.0f, -0.1f);
		}
		else if (charaType == 1)
		{
			faceSprite.transform.SetLocalPosition(40.3f, 31.1f, -0.1f);
		}

		//瞬き開始
		if (_faceType == FaceType.NORMAL)
		{
			StartBlink();
		}
		else
		{
			// Stops the blink so it cannot swap the special face back to an eye sprite.
			StopCoroutine("RandomChangeBlink");
			faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_sp_" + ((int)_faceType).ToString().PadLeft(2, '0'));
		}

		// Only X and Y are scaled; the stored scale also sizes the SP_5 fog.
		caddieSprite.transform.SetLocalScaleX(_scale);
		caddieSprite.transform.SetLocalScaleY(_scale);

		caddieSprite.gameObject.SetActive(true);
	}

	public void Hide(float _delay = 0.0f, bool _isFade = false, float _fadeTime = 0.5f)
	{
		// Blinking stops at once even on a delayed fade, so the face keeps its current sprite.
		StopCoroutine("RandomChangeBlink");
		if (_isFade)
		{
			// FadeOutStart runs when the delayed tween begins, so effects stay visible through the
			// delay, and CompleteFadeOut hides the body at the end.
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
					"from", 1.0f,
					"to", 0.0f,
					"time", _fadeTime,
					"delay", _delay,
					"easetype", iTween.EaseType.linear,
					"onstart", "FadeOutStart",
					"onupdate", "SetFadeAlpha",
					"oncomplete", "CompleteFadeOut"
				)
			);
		}
		else
		{
			iTween.Stop(gameObject);
			iTween.Stop(caddieSprite.gameObject);
			caddieSprite.gameObject.SetActive(false);
			caddieSprite.color = new Color(1, 1, 1, 1);
			faceSprite.color = new Color(1, 1, 1, 1);
			HideEffect();
			exclamationNum = 1;
		}
	}

	public void MoveTo(Vector3 _pos, float _time, float _delay = 0.0f, iTween.EaseType _easeType = iTween.EaseType.linear, bool _isFade = false, float _fadeFrom = 0.0f, float _fadeTo = 1.0f, float _fadeTime = 0.5f)
	{
		// The move tween runs on the body object, while every alpha tween runs on this object.
		iTween.MoveTo(
			caddieSprite.gameObject,
			iTween.Hash(
				"position", _pos,
				"time", _time,
				"delay", _delay,
				"easetype", _easeType
			)
		);

		if (_isFade)
		{
			// This fade has no completion callback, so it neither shows effects nor deactivates
			// the body, even when it fades to 0.
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
					"from", _fadeFrom,
					"to", _fadeTo,
					"time", _fadeTime,
					"delay", _delay,
					"onupdate", "SetFadeAlpha"
				)
			);
		}
	}

	public void SetPosition(Vector3 _pos)
	{
		caddieSprite.transform.position = _pos;
	}

	public void SetExclamationNum(int _num)
	{
		// Values outside 1 to 3 fall back to 1.
		if (_num >= 1 && _num <= 3)
		{
			exclamationNum = _num;
		}
		else
		{
			exclamationNum = 1;
		}
	}

	public void SetRandomChara()
	{
		// Integer Range excludes the upper bound, so the result is 0 or 1.
		randomChara = Random.Range(0, 2);
	}
	#endregion

	#region -privateフィールドセレクタ-
	void StartBlink()
	{
		ResetBlink();
		StopCoroutine("RandomChangeBlink");
		// Started by name so that the string StopCoroutine calls can stop it.
		StartCoroutine("RandomChangeBlink");
	}

	void ResetBlink()
	{
		SetOpenEyes();
		isBlink = false;
		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_00");
	}

	void SetCloseEyes()
	{
		eyeStatus = Status.Close;
		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_02");
	}

	void SetHalfCloseEyes()
	{
		eyeStatus = Status.HalfClose;
		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_01");
	}

	void SetOpenEyes()
	{
		eyeStatus = Status.Open;
		faceSprite.SetSprite("cady" + charaType.ToString().PadLeft(2, '0') + "_face_00");
	}

	/// <summary>
	/// Each check waits interval seconds, and about 70 percent of checks arm a blink that plays
	/// after that wait. With a zero offset, the eyes stay closed for 0.15 × 0.95 = 0.1425 s and
	/// half closed for 0.0075 s, then reopen after one frame.
	/// </summary>
	IEnumerator RandomChangeBlink()
	{
		while (true)
		{
			if (isBlink)
			{
				switch (eyeStatus)
				{
					case Status.Open:
						SetCloseEyes();
						yield return new WaitForSeconds((timeBlink + fluctTime) * (1.0f - halfOpenRate));
						break;
					case Status.Close:
						SetHalfCloseEyes();
						yield return new WaitForSeconds((timeBlink + fluctTime) * halfOpenRate);
						break;
					case Status.HalfClose:
						SetOpenEyes();
						// Clearing the flag sends the next pass back to the random check.
						isBlink = false;
						yield return null;
						break;
				}
			}
			else
			{
				if (Random.Range(0.0f, 1.0f) > threshold)
				{
					isBlink = true;
					fluctTime = Random.Range(-fluctuation, fluctuation);
				}
				yield return new WaitForSeconds(interval);
			}
		}
	}

	#region TweenCallBack
	/// <summary>
	/// Shared alpha callback; it sets the colour to white, replacing any tint.
	/// </summary>
	void SetFadeAlpha(float _value)
	{
		caddieSprite.color = new Color(1, 1, 1, _value);
		faceSprite.color = new Color(1, 1, 1, _value);
	}

	void CompleteFadeIn()
	{
		ShowEffect(faceType);
	}

	/// <summary>
	/// Makes the body visible and opaque for the fade-out and clears effects as the fade starts.
	/// </summary>
	void FadeOutStart()
	{
		caddieSprite.gameObject.SetActive(true);
		caddieSprite.color = new Color(1, 1, 1, 1);
		faceSprite.color = new Color(1, 1, 1, 1);
		HideEffect();
		exclamationNum = 1;
	}

	void CompleteFadeOut()
	{
		caddieSprite.gameObject.SetActive(false);
	}
	#endregion

	/// <summary>
	/// All effects are cleared first, so at most one shows: SP_0 shines, SP_1 shows exclamations,
	/// SP_5 shows fog, and other faces show none.
	/// </summary>
	void ShowEffect(FaceType _faceType)
	{
		HideEffect();

		if (_faceType == FaceType.SP_0)
		{
			shineEffect.SetActive(true);
		}
		else if (_faceType == FaceType.SP_1)
		{
			// Needs at least three exclamation sprites; only the first exclamationNum are enabled.
			for (int i = 0; i < 3; i++)
			{
				if (i < exclamationNum)
				{
					exclamationSprite[i].SetActive(true);
				}
				else
				{
					exclamationSprite[i].SetActive(false);
				}
			}

			// Marks sit 28 units apart centred on 0, so two go to -14 and 14 and three go to -28,
			// 0 and 28.
			switch (exclamationNum)
			{
				case 1:
					exclamationSprite[0].transform.SetLocalPositionX(0.0f);
					break;
				case 2:
					exclamationSprite[0].transform.SetLocalPositionX(-14.0f);
					exclamationSprite[1].transform.SetLocalPositionX(14.0f);
					break;
				case 3:
					exclamationSprite[0].transform.SetLocalPositionX(-28.0f);
					exclamationSprite[1].transform.SetLocalPositionX(0.0f);
					exclamationSprite[2].transform.SetLocalPositionX(28.0f);
					break;
				default:
					exclamationSprite[0].transform.SetLocalPositionX(0.0f);
					break;
			}

			exclamationEffect.SetActive(true);
		}
		else if (_faceType == FaceType.SP_5)
		{
			// The fog start size is set to 90 before the scale stored by Show is passed to
			// ParticleScaler.
			foggyEffect.transform.FindChild("Foggy").GetComponent<ParticleSystem>().startSize = 90.0f;
			foggyEffect.transform.FindChild("Foggy").GetComponent<ParticleScaler>().SetStartSize(scale);
			foggyEffect.SetActive(true);
		}

		// A later SP_1 shows one mark unless SetExclamationNum is called again.
		exclamationNum = 1;
	}

	void HideEffect()
	{
		shineEffect.SetActive(false);
		exclamationEffect.SetActive(false);
		foggyEffect.SetActive(false);
	}
	#endregion
	#endregion
}
