// Stand-in for iTween (the game's customised copy): each call adds an iTween component that tweens position, scale, rotation, colour or a value over the player loop's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeOutCubic, easeOutQuart, easeOutExpo, easeOutSine, easeInOutSine, easeOutBounce, easeInBack, easeOutBack, easeOutBackPowerful, linear }

	public enum LoopType { none, loop, pingPong }

	// keys of Hash beside the string keys (IGNORE_TIME_SCLAE is spelt as the game spells it)
	public enum PARAM_LIST { X, Y, Z, TIME, DELAY, EASE_TYPE, LOOP_TYPE, IS_LOCAL, IGNORE_TIME_SCLAE, COLOR, PATH, CALL_END_METHOD, CALL_END_METHOD_TARGET }

	static readonly string[] PARAM_KEYS = { "x", "y", "z", "time", "delay", "easetype", "looptype", "islocal", "ignoretimescale", "color", "path", "oncomplete", "oncompletetarget" };

	enum Kind { MoveTo, MoveAdd, MoveFrom, ScaleTo, ScaleFrom, RotateTo, RotateAdd, RotateFrom, ColorTo, ColorFrom, ValueTo, ShakePosition, ShakeRotation, PunchRotation }

	class ColorTarget { public Action<Color> set; public Color from, to; }

	Kind mKind;
	string mType;
	char mChannel;	// what the vector tweens change: 'p'osition, 's'cale or 'r'otation
	Dictionary<string, object> mArgs;
	float mTime, mDelay, mRunTime;
	EaseType mEase;
	LoopType mLoop;
	bool mLocal, mIgnoreTimeScale, mStarted, mDone;
	bool[] mAxes = new bool[3];
	Vector3 mFrom, mTo;
	Vector3[] mPath;
	float[] mPathLength;
	List<ColorTarget> mColors;
	object mValueFrom, mValueTo;

	/// <summary>
	/// An odd trailing argument is dropped here, whereas iTween logs an error and returns null for
	/// an odd number of arguments.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleFrom); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateFrom); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ColorTo); }
	public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ColorFrom); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ValueTo); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchRotation); }

	// cancels every tween of the object; oncomplete is not called
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Cancel();
	}

	// cancels the object's tweens of one type ("move", "scale", "rotate", "color", "value", "shake", "punch")
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			if (string.Equals(tween.mType, type, StringComparison.OrdinalIgnoreCase))
				tween.Cancel();
	}

	// easing helpers: the eased value between start and end at t (0..1)
	public static float linear(float start, float end, float t) { return start + (end - start) * t; }
	public static float easeInQuad(float start, float end, float t) { return start + (end - start) * t * t; }
	public static float easeOutCubic(float start, float end, float t) { t -= 1f; return start + (end - start) * (t * t * t + 1f); }
	public static float easeOutBounce(float start, float end, float t) { return start + (end - start) * Bounce(t); }

	static float Bounce(float t)
	{
		// four falling parabolas of 7.5625 t^2, each bounce lower than the one before
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}

	// the eased fraction (0 at t = 0, 1 at t = 1; back and bounce curves leave 0..1 on the way)
	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2f - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeOutCubic: return easeOutCubic(0f, 1f, t);
		case EaseType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
		case EaseType.easeInOutSine: return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
		case EaseType.easeOutBounce: return Bounce(t);
		case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
		case EaseType.easeOutBack: return Back(t, 1.70158f);
		case EaseType.easeOutBackPowerful: return Back(t, 4f);
		default: return t;
		}
	}

	// overshoots the end by an amount that grows with s, then settles on it
	static float Back(float t, float s) { t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(kind, args);
	}

	void Setup(Kind kind, Hashtable args)
	{
		mKind = kind;
		mType = kind <= Kind.MoveFrom ? "move" : kind <= Kind.ScaleFrom ? "scale" : kind <= Kind.RotateFrom ? "rotate" : kind <= Kind.ColorFrom ? "color" : kind == Kind.ValueTo ? "value" : kind == Kind.PunchRotation ? "punch" : "shake";
		mChannel = kind <= Kind.MoveFrom || kind == Kind.ShakePosition ? 'p' : kind <= Kind.ScaleFrom ? 's' : 'r';
		mArgs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args)
			mArgs[e.Key is PARAM_LIST ? PARAM_KEYS[(int)(PARAM_LIST)e.Key] : e.Key.ToString()] = e.Value;
		// The speed key is ignored here, while iTween works out the duration from distance and
		// speed when speed is given.
		mTime = GetFloat("time", 1f);
		mDelay = GetFloat("delay", 0f);
		mEase = GetEnum("easetype", kind >= Kind.ShakePosition ? EaseType.linear : EaseType.easeOutExpo);
		mLoop = GetEnum("looptype", LoopType.none);
		mLocal = GetBool("islocal");
		mIgnoreTimeScale = GetBool("ignoretimescale");
		// a From tween shows its start values at once, also while it waits for its delay
		if (kind == Kind.MoveFrom || kind == Kind.ScaleFrom || kind == Kind.RotateFrom)
		{
			mTo = ReadVector();
			mFrom = ReadTarget(mTo, kind == Kind.MoveFrom ? "position" : null);
			WriteVector(mFrom);
		}
		else if (kind == Kind.ColorFrom)
		{
			Color from = (Color)mArgs["color"];
			mColors = CollectColors();
			foreach (ColorTarget c in mColors)
				c.set(from);
		}
	}

	void Update()
	{
		if (mDone)
			return;
		float dt = mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mDelay -= dt;
			if (mDelay > 0f)
				return;
			TweenStart();
		}
		else
			mRunTime += dt;
		float p = mTime > 0f ? mRunTime / mTime : 1f;
		if (mDone)
			return;	// a callback stopped it
		if (mLoop == LoopType.none)
		{
			Apply(Mathf.Min(p, 1f));
			if (p >= 1f && !mDone)
			{
				mDone = true;
				Destroy(this);
				// Looping tweens never reach this point, so oncomplete runs only for tweens
				// without a loop, while iTween also calls it at the end of each loop cycle.
				Callback("oncomplete", null);
			}
		}
		else if (mLoop == LoopType.loop)
			Apply(p - Mathf.Floor(p));
		else
		{
			float q = p - 2f * Mathf.Floor(p * 0.5f);
			Apply(q <= 1f ? q : 2f - q);
		}
	}

	void TweenStart()
	{
		mStarted = true;
		// a newer tween of the same type takes over from a running one
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.mStarted && !other.mDone && other.mType == mType)
				other.Cancel();
		switch (mKind)
		{
		case Kind.MoveTo:
		case Kind.ScaleTo:
		case Kind.RotateTo:
			mFrom = ReadVector();
			mTo = ReadTarget(mFrom, mKind == Kind.MoveTo ? "position" : null);
			if (mKind == Kind.MoveTo && mArgs.ContainsKey("path"))
				SetupPath((Vector3[])mArgs["path"]);
			break;
		case Kind.MoveAdd:
		case Kind.RotateAdd:
			mFrom = ReadVector();
			mTo = mFrom + ReadTarget(Vector3.zero, null);
			break;
		case Kind.MoveFrom:
		case Kind.ScaleFrom:
		case Kind.RotateFrom:
			mFrom = ReadVector();
			break;
		case Kind.ShakePosition:
		case Kind.ShakeRotation:
		case Kind.PunchRotation:
			mFrom = ReadVector();
			mTo = ReadTarget(Vector3.zero, null);
			break;
		case Kind.ColorTo:
			Color to = (Color)mArgs["color"];
			mColors = CollectColors();
			foreach (ColorTarget c in mColors)
				c.to = to;
			break;
		case Kind.ColorFrom:
			foreach (ColorTarget c in mColors)
			{
				c.to = c.from;
				c.from = (Color)mArgs["color"];
			}
			break;
		case Kind.ValueTo:
			mValueFrom = mArgs["from"];
			mValueTo = mArgs["to"];
			break;
		}
		Callback("onstart", null);
	}

	void Apply(float t)
	{
		float e = Ease(mEase, t);
		object value = null;
		switch (mKind)
		{
		case Kind.ShakePosition:
		case Kind.ShakeRotation:
			float left = 1f - t;
			WriteVector(mFrom + new Vector3(UnityEngine.Random.Range(-1f, 1f) * mTo.x, UnityEngine.Random.Range(-1f, 1f) * mTo.y, UnityEngine.Random.Range(-1f, 1f) * mTo.z) * left);
			break;
		case Kind.PunchRotation:
			WriteVector(mFrom + mTo * (Mathf.Sin(t * Mathf.PI * 6f) * (1f - t)));
			break;
		case Kind.ColorTo:
		case Kind.ColorFrom:
			foreach (ColorTarget c in mColors)
				c.set(c.from + (c.to - c.from) * e);
			break;
		case Kind.ValueTo:
			if (mValueFrom is Vector3)
				value = (Vector3)mValueFrom + ((Vector3)mValueTo - (Vector3)mValueFrom) * e;
			else if (mValueFrom is Color)
				value = (Color)mValueFrom + ((Color)mValueTo - (Color)mValueFrom) * e;
			else
			{
				// Values other than Vector3 and Color are converted to float here, so Vector2 and
				// Rect values, which iTween's ValueTo tweens, are not handled.
				float a = Convert.ToSingle(mValueFrom), b = Convert.ToSingle(mValueTo);
				value = a + (b - a) * e;
			}
			break;
		default:
			if (mPath != null)
				WriteVector(PathPoint(e));
			else
				WriteVector(mFrom + (mTo - mFrom) * e);
			break;
		}
		Callback("onupdate", value);
	}

	void Cancel()
	{
		mDone = true;
		Destroy(this);
	}

	// calls a callback: a method name sent to the "...target" object (the tweened object if none) or a delegate
	void Callback(string key, object value)
	{
		// No onstartparams, onupdateparams or oncompleteparams key is read here, so a named method
		// receives only the ValueTo value in onupdate, unlike iTween, which passes the params
		// value.
		object call;
		if (!mArgs.TryGetValue(key, out call) || call == null)
			return;
		Action action = call as Action;
		if (action != null)
		{
			action();
			return;
		}
		Delegate d = call as Delegate;
		if (d != null)
		{
			d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? null : new object[] { value });
			return;
		}
		object target;
		GameObject go = mArgs.TryGetValue(key + "target", out target) && target is GameObject ? (GameObject)target : gameObject;
		if (value == null)
			go.SendMessage(call.ToString(), SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage(call.ToString(), value, SendMessageOptions.DontRequireReceiver);
	}

	float GetFloat(string key, float def)
	{
		object v;
		return mArgs.TryGetValue(key, out v) && v != null ? Convert.ToSingle(v) : def;
	}

	bool GetBool(string key)
	{
		object v;
		return mArgs.TryGetValue(key, out v) && v != null && Convert.ToBoolean(v);
	}

	T GetEnum<T>(string key, T def) where T : struct
	{
		object v;
		if (!mArgs.TryGetValue(key, out v) || v == null)
			return def;
		return v is T ? (T)v : (T)Enum.Parse(typeof(T), v.ToString(), true);
	}

	// the current vector that this kind of tween changes
	Vector3 ReadVector()
	{
		Transform t = transform;
		switch (mChannel)
		{
		case 's': return t.localScale;
		case 'p': return mLocal ? t.localPosition : t.position;
		default: return mLocal ? t.localEulerAngles : t.eulerAngles;
		}
	}

	void WriteVector(Vector3 v)
	{
		Transform t = transform;
		Vector3 cur = ReadVector();
		// only the axes the call named change
		for (int i = 0; i < 3; i++)
			if (!mAxes[i])
				v[i] = cur[i];
		if (mChannel == 's')
			t.localScale = v;
		else if (mChannel == 'p')
		{
			if (mLocal) t.localPosition = v; else t.position = v;
		}
		else if (mLocal)
			t.localEulerAngles = v;
		else
			t.eulerAngles = v;
	}

	// baseValue with the x/y/z keys (or a whole vector under vectorKey) put in; marks the axes named
	Vector3 ReadTarget(Vector3 baseValue, string vectorKey)
	{
		object v;
		if (vectorKey != null && mArgs.TryGetValue(vectorKey, out v) && v != null)
		{
			mAxes[0] = mAxes[1] = mAxes[2] = true;
			return v is Transform ? (mLocal ? ((Transform)v).localPosition : ((Transform)v).position) : (Vector3)v;
		}
		string[] keys = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (mArgs.TryGetValue(keys[i], out v) && v != null)
			{
				mAxes[i] = true;
				baseValue[i] = Convert.ToSingle(v);
			}
		return baseValue;
	}

	// the path starts where the object is and runs through every node at an even speed
	void SetupPath(Vector3[] nodes)
	{
		mAxes[0] = mAxes[1] = mAxes[2] = true;
		mPath = new Vector3[nodes.Length + 1];
		mPath[0] = mFrom;
		Array.Copy(nodes, 0, mPath, 1, nodes.Length);
		mPathLength = new float[mPath.Length];
		for (int i = 1; i < mPath.Length; i++)
			mPathLength[i] = mPathLength[i - 1] + Vector3.Distance(mPath[i - 1], mPath[i]);
	}

	Vector3 PathPoint(float e)
	{
		float total = mPathLength[mPath.Length - 1];
		float d = Mathf.Clamp(e, 0f, 1f) * total;
		for (int i = 1; i < mPath.Length; i++)
		{
			float seg = mPathLength[i] - mPathLength[i - 1];
			if (d <= mPathLength[i] && seg > 0f)
				return mPath[i - 1] + (mPath[i] - mPath[i - 1]) * ((d - mPathLength[i - 1]) / seg);
		}
		return mPath[mPath.Length - 1];
	}

	// the colour holders of the object and its children: a tk2d sprite, a TextMesh, or else a renderer's material
	List<ColorTarget> CollectColors()
	{
		var list = new List<ColorTarget>();
		CollectColors(transform, list);
		return list;
	}

	/// <summary>
	/// The includechildren key is ignored here, so children are always tinted, and Light colours
	/// are not tweened, though iTween supports both.
	/// </summary>
	static void CollectColors(Transform t, List<ColorTarget> list)
	{
		tk2dBaseSprite sprite = t.GetComponent<tk2dBaseSprite>();
		TextMesh text = t.GetComponent<TextMesh>();
		Renderer renderer = t.GetComponent<Renderer>();
		if (sprite != null)
			list.Add(new ColorTarget { from = sprite.color, set = c => sprite.color = c });
		else if (text != null)
			list.Add(new ColorTarget { from = text.color, set = c => text.color = c });
		else if (renderer != null && renderer.material != null)
			list.Add(new ColorTarget { from = renderer.material.color, set = c => renderer.material.color = c });
		foreach (Transform child in t)
			CollectColors(child, list);
	}
}
