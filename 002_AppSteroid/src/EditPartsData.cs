/*
 * Maps a course-edit part kind and variant number to a prefab assigned in the Unity inspector.
 * Kinds that have their own variant array are looked up by variant, and any other kind falls back
 * to arrayEditParts, indexed by the kind value itself. FixEditPartsIdx wraps a variant number into
 * the length of the matching array, ready to pass to GetEditPartsPrefab. IsCheckPartsType reports
 * which kinds have variant arrays.
 */
using UnityEngine;

public class EditPartsData : MonoBehaviour {
	/// <summary>
	/// Fallback prefabs indexed directly by the kind number, used only for kinds the variant switch
	/// does not handle, so the array must be longer than any such kind value.
	/// </summary>
	[SerializeField]
	GameObject[]	arrayEditParts;		//エディットパーツ

	[SerializeField,Header("机種類")]
	GameObject[] arrayDesks;	//机種類
	[SerializeField,Header("グリーン種類")]
	GameObject[] arrayGreens;	//グリーン種類
	[SerializeField,Header("フェアウェイ種類")]
	GameObject[] arrayFairways;	//フェアウェイ種類
	[SerializeField,Header("池種類")]
	GameObject[] arrayPonds;	//池種類
	[SerializeField,Header("バンカー種類")]
	GameObject[] arrayBunkers;	//バンカー種類
	[SerializeField,Header("消しゴム種類")]
	GameObject[] arrayEraser;	//消しゴム種類
	[SerializeField,Header("デカ消しゴム種類")]
	GameObject[] arrayEraserBig;	//デカ消しゴム種類
	[SerializeField,Header("六角消しゴム種類")]
	GameObject[] arrayEraserHex;	//六角消しゴム種類
	[SerializeField,Header("筆箱種類")]
	GameObject[] arrayPenCase;	//筆箱種類
	[SerializeField,Header("スティクのり")]
	GameObject[] arrayGlueStick;	//スティクのり
	[SerializeField,Header("ノート")]
	GameObject[] arrayNote;	//ノート
	[SerializeField,Header("下敷き")]
	GameObject[] arrayDeskpad;	//下敷き
	[SerializeField,Header("カー消し")]
	GameObject[] arrayCar;	//カー消し

	/// <summary>
	/// Returns true for exactly the kinds that have a variant array in the two switches below; keep
	/// all three lists in step when adding a kind.
	/// </summary>
	public static bool IsCheckPartsType(int _kind)
	{
		switch (_kind)
		{
			case (int)CourseEditData.Kind.DESK:
			case (int)CourseEditData.Kind.GREEN:
			case (int)CourseEditData.Kind.FAIRWAY:
			case (int)CourseEditData.Kind.POND:
			case (int)CourseEditData.Kind.BUNKER:
			case (int)CourseEditData.Kind.ERASER:
			case (int)CourseEditData.Kind.ERASER_BIG:
			case (int)CourseEditData.Kind.ERASER_HEXAGON:
			case (int)CourseEditData.Kind.PEN_CASE:
			case (int)CourseEditData.Kind.CAR:
			case (int)CourseEditData.Kind.NOTE:
			case (int)CourseEditData.Kind.GLUE_STICK:
			case (int)CourseEditData.Kind.DESKPAD:
				return true;
			default:
				return false;
		}
	}
	// パーツ取得
	public GameObject GetEditPartsPrefab(int _kind, int _type = 0)
	{
		// _type is not range-checked here, so an out-of-range variant throws
		// IndexOutOfRangeException; wrap it with FixEditPartsIdx first.
		switch (_kind)
		{
			case (int)CourseEditData.Kind.DESK:		return arrayDesks[_type];
			case (int)CourseEditData.Kind.GREEN:		return arrayGreens[_type];
			case (int)CourseEditData.Kind.FAIRWAY:		return arrayFairways[_type];
			case (int)CourseEditData.Kind.POND:		return arrayPonds[_type];
			case (int)CourseEditData.Kind.BUNKER:		return arrayBunkers[_type];
			case (int)CourseEditData.Kind.ERASER:		return arrayEraser[_type];
			case (int)CourseEditData.Kind.ERASER_BIG:	return arrayEraserBig[_type];
			case (int)CourseEditData.Kind.ERASER_HEXAGON:	return arrayEraserHex[_type];
			case (int)CourseEditData.Kind.PEN_CASE:	return arrayPenCase[_type];			//筆箱種類
			case (int)CourseEditData.Kind.GLUE_STICK:	return arrayGlueStick[_type];				//スティクのり
			case (int)CourseEditData.Kind.NOTE:		return arrayNote[_type];				//ノート
			case (int)CourseEditData.Kind.DESKPAD:		return arrayDeskpad[_type];				//下敷き
			case (int)CourseEditData.Kind.CAR:			return arrayCar[_type];
		}
		// Kinds without variants ignore _type and use the kind number itself as the index.
		return arrayEditParts[_kind];
	}

	// パーツ番号補正
	public int FixEditPartsIdx(int _kind, int _type = 0)
	{
		// Modulo wraps the variant: with 3 desk prefabs, _type 4 gives 4 % 3 = 1, so stepping past
		// the last variant loops back to 0. A negative _type stays negative (-1 % 3 = -1), and an
		// empty array makes % throw DivideByZeroException.
		switch (_kind)
		{
			case (int)CourseEditData.Kind.DESK:		return _type % arrayDesks.Length;
			case (int)CourseEditData.Kind.GREEN:		return _type % arrayGreens.Length;
			case (int)CourseEditData.Kind.FAIRWAY:		return _type % arrayFairways.Length;
			case (int)CourseEditData.Kind.POND:		return _type % arrayPonds.Length;
			case (int)CourseEditData.Kind.BUNKER:		return _type % arrayBunkers.Length;
			case (int)CourseEditData.Kind.ERASER:		return _type % arrayEraser.Length;
			case (int)CourseEditData.Kind.ERASER_BIG:	return _type % arrayEraserBig.Length;
			case (int)CourseEditData.Kind.ERASER_HEXAGON:	return _type % arrayEraserHex.Length;
			case (int)CourseEditData.Kind.PEN_CASE:	return _type % arrayPenCase.Length;
			case (int)CourseEditData.Kind.GLUE_STICK:	return _type % arrayGlueStick.Length;
			case (int)CourseEditData.Kind.NOTE:		return _type % arrayNote.Length;
			case (int)CourseEditData.Kind.DESKPAD:		return _type % arrayDeskpad.Length;
			case (int)CourseEditData.Kind.CAR:			return _type % arrayCar.Length;
		}
		// Kinds without a variant array always get variant 0.
		return 0;
	}
}
