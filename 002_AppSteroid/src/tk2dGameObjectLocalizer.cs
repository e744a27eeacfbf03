/*
 * Each time the object is enabled, shows the Japanese or the English object and hides the other;
 * both fields must be assigned.
 */
using UnityEngine;

public class tk2dGameObjectLocalizer : tk2dLocalizer {

	[SerializeField] GameObject m_JapaneseObject;
	[SerializeField] GameObject m_EnglishObject;

	protected override void Localize(bool isEnglish)
	{

		m_JapaneseObject.SetActive(!isEnglish);
		m_EnglishObject.SetActive(isEnglish);
	}
}
