using System;
using System.Collections;
using UnityEngine;

namespace Cyvanix.AppSteroid
{
	/// <summary>
	/// The SDK's own small tween (after iTween's ValueTo): each call adds a FasTween to the target
	/// that eases a Vector2 from "from" to "to" over "time" seconds, sends "onupdate" with the
	/// value to the target every frame and "oncomplete" at the end. Several tweens on one object
	/// run side by side.
	/// </summary>
	public class FasTween : MonoBehaviour
	{
		public enum EaseType
		{
			easeOutExpo,
			linear,
			easeInQuad,
			easeOutQuad,
			easeInOutQuad,
			easeOutBack,
			spring
		}

		private Vector2 from;
		private Vector2 to;
		private float time;
		private EaseType easeType;
		private string onUpdate;
		private string onComplete;
		private float elapsed;

		public static Hashtable Hash(params object[] args)
		{
			Hashtable table = new Hashtable(args.Length / 2);
			for (int i = 0; i + 1 < args.Length; i += 2) {
				table[args[i]] = args[i + 1];
			}
			return table;
		}

		public static void ValueTo(GameObject target, Hashtable args)
		{
			FasTween tween = target.AddComponent<FasTween>();
			tween.from = args.ContainsKey("from") ? (Vector2)args["from"] : Vector2.zero;
			tween.to = args.ContainsKey("to") ? (Vector2)args["to"] : Vector2.zero;
			tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
			tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
			tween.onUpdate = args["onupdate"] as string;
			tween.onComplete = args["oncomplete"] as string;
		}

		void Update()
		{
			elapsed += Time.deltaTime;
			float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
			float eased = Ease(easeType, t);
			Vector2 value = new Vector2(from.x + (to.x - from.x) * eased, from.y + (to.y - from.y) * eased);
			if (!string.IsNullOrEmpty(onUpdate)) {
				gameObject.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
			}
			if (t >= 1f) {
				if (!string.IsNullOrEmpty(onComplete)) {
					gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
				}
				Destroy(this);
			}
		}

		private static float Ease(EaseType ease, float t)
		{
			switch (ease) {
			case EaseType.linear:
				return t;
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutQuad:
				return t * (2f - t);
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeOutBack:
				t -= 1f;
				return t * t * (2.70158f * t + 1.70158f) + 1f;
			case EaseType.spring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			default:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			}
		}
	}
}
