/*
 * On each enable, sets the TextMesh on the same object to the English or the Japanese text.
 */
using UnityEngine;

public class tk2dTextLocalizer : tk2dLocalizer {

	[SerializeField] string m_JapaneseText;
	[SerializeField] string m_EnglishText;

	
	protected override void Localize(bool isEnglish)
	{
		var textMesh = GetComponent<TextMesh>();

		if (isEnglish) {
			textMesh.text = m_EnglishText;
		} else {
			textMesh.text = m_JapaneseText;
		}
	}

}
