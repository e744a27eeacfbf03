/*
 * Bobs the object up and down without end: each 0.5 s eased move goes 20 units from its current y,
 * and its completion starts the opposite move.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
	void Start()
	{
		MoveUp();
	}

	void MoveUp()
	{
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"y", transform.position.y + 20.0f,
				"time", 0.5f,
				"easetype", iTween.EaseType.easeInOutQuad,
				"oncomplete", "MoveDown"
			)
		);
	}

	void MoveDown()
	{
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"y", transform.position.y - 20.0f,
				"time", 0.5f,
				"easetype", iTween.EaseType.easeInOutQuad,
				"oncomplete", "MoveUp"
			)
		);
	}
}
