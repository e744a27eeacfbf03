/*
 * Swaps the Image's sprite between onSprite and offSprite whenever IsOn is set, starting from
 * initIsOn in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Image))]
[RequireComponent (typeof(Button))]
public class CyvanixGUIToggleButton : MonoBehaviour {

	public bool initIsOn;
	private bool isOn;
	public Sprite onSprite;
	public Sprite offSprite;
	private Image image;
	public Button button;

	public bool IsOn{
		get{
			return isOn;
		}

		// Every set reassigns the sprite, even when the value is unchanged.
		set{
			isOn = value;
			if (!isOn) {
				image.sprite = offSprite;
			} else {
				image.sprite = onSprite;
			}
		}
	}

	void Start () {
		image = GetComponent<Image>();
		button = GetComponent<Button>();
		IsOn = initIsOn;
	}
}
