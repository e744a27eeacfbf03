/*
 * Recolours the club-choice prompt for one player by changing digits in its texture names and
 * tinting the cover.
 */
using UnityEngine;

public class PleaseChoiceClub : MonoBehaviour {

	[Header("テキスト")]
	[SerializeField] private tk2dSpriteController pleaseText;
	private string pleaseTextBaseName;

	[Header("背景")]
	[SerializeField] private tk2dSlicedController back;
	private string backBaseName;

	[Header("背景カバー")]
	[SerializeField] private tk2dSpriteController backCover;

	[Header("プレイヤー色")]
	[SerializeField] public Color[] PLAYER_COLOR = new Color[ 4 ];



	void Start(){
		pleaseTextBaseName = pleaseText.TextureName;
		backBaseName = back.TextureName;
	}

	public void SetPlayer(int _no){
		// The base names are read in Start, so a call made before Start changes nothing.
		if( pleaseTextBaseName != null ){
			// Every "1" in the text name becomes _no+1 and every "0" in the background name
			// becomes _no; _no must be 0–3 to index PLAYER_COLOR.
			pleaseText.TextureName = pleaseTextBaseName.Replace( "1", (_no+1).ToString() );
			back.TextureName = backBaseName.Replace( "0", _no.ToString() );

			backCover.Color = PLAYER_COLOR[ _no ];
		}
	}
}
