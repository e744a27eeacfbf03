/*
 * Looks up a course collider by name. The first keyword found, checked in the order fairway,
 * bunker, pond, river, green, road, selects an array. The first index whose two-digit form appears
 * in the name selects the element, and fairwayCollider[0] is returned when nothing matches.
 */
using UnityEngine;

public class CourseColliderData : MonoBehaviour {
	[SerializeField]
	public CourseCollider[] fairwayCollider = null;
	[SerializeField]
	public CourseCollider[] bunkderCollider = null;
	[SerializeField]
	public CourseCollider[] pondCollider = null;
	[SerializeField]
	public CourseCollider[] riverCollider = null;
	[SerializeField]
	public CourseCollider[] greenCollider = null;
	[SerializeField]
	public CourseCollider[] roadCollider = null;

	public CourseCollider GetColliderData(string _name){
		if(_name.IndexOf("fairway") >= 0){
			for(int i = 0; i < fairwayCollider.Length; i++){
				// The check is "> 0", so the digits must appear after the first character. For
				// example, in "fairway01", i=0 finds no "00" and i=1 finds "01" at position 7, so
				// it returns fairwayCollider[1].
				if (_name.IndexOf(string.Format("{0:D2}", i)) > 0){
					return fairwayCollider[i];
				}
			}
		}
		// A name whose keyword matched above but whose number matched no index falls through to
		// the later keywords.
		if(_name.IndexOf("bunker") >= 0){
			for(int i = 0; i < bunkderCollider.Length; i++){
				if (_name.IndexOf(string.Format("{0:D2}", i)) > 0){
					return bunkderCollider[i];
				}
			}
		}
		if(_name.IndexOf("pond") >= 0){
			for(int i = 0; i < pondCollider.Length; i++){
				if (_name.IndexOf(string.Format("{0:D2}", i)) > 0){
					return pondCollider[i];
				}
			}
		}
		if(_name.IndexOf("river") >= 0){
			for(int i = 0; i < riverCollider.Length; i++){
				if (_name.IndexOf(string.Format("{0:D2}", i)) > 0){
					return riverCollider[i];
				}
			}
		}
		if(_name.IndexOf("green") >= 0){
			for(int i = 0; i < greenCollider.Length; i++){
				if (_name.IndexOf(string.Format("{0:D2}", i)) > 0){
					return greenCollider[i];
				}
			}
		}
		if(_name.IndexOf("road") >= 0){
			for(int i = 0; i < roadCollider.Length; i++){
				if (_name.IndexOf(string.Format("{0:D2}", i)) > 0){
					return roadCollider[i];
				}
			}
		}
		return fairwayCollider[0];
	}
}
