/*
 * Base for localizers: every OnEnable passes Define.IsEnglishLanguage() to Localize, which
 * subclasses override.
 */
using UnityEngine;

public class tk2dLocalizer : MonoBehaviour {

	static bool m_IsDebug = false;

	public static bool isDebug {
		get {
			return m_IsDebug;
		}
	}

	protected virtual void Localize(bool isEnglish) {
	}

	void OnEnable() {
		Localize (Define.IsEnglishLanguage());
	}
}
