/*
 * Holds course prefabs grouped by area, each area indexed by hole number.
 */
using UnityEngine;

public class CourseData : SingletonCustom<CourseData> {
	[System.Serializable]
	public struct AreaList{
		public CourseScript[] CoursePrefab;
	}
	// コース達
	public AreaList[] areaList = null;

	public CourseScript GetCoursePrefab(int _areaNo, int _holeNo){
		return areaList[_areaNo].CoursePrefab[_holeNo];
	}

	public int GetMaxAreaNum(){
		return areaList.Length;
	}

	/// <summary>
	/// The start-to-cup distance is multiplied by 10 and truncated to an integer. For example,
	/// 12.37 units gives 123.
	/// </summary>
	public float GetCourseLength(int _areaNo, int _holeNo){
		return (int)(Vector3.Distance (areaList[_areaNo].CoursePrefab[_holeNo].GetHoleCupPos (), areaList[_areaNo].CoursePrefab[_holeNo].GetBallStartPos ()) * 10);
	}
}
