/*
 * Drives the pen case in the gacha scene. Open, Close and Default play the animator states of
 * those names, Pop gives the case a random tilt and height, and Effect shows the open effect under
 * the case. PopPen spawns an object under PenPos, MovePen lifts and turns it, and DeletePen
 * destroys it and hides the effect. MovePen needs PopPen to have run first.
 */
using UnityEngine;

public class GachaPenCase : MonoBehaviour {

    public Scene_Gacha sceneGacha;

    public Animator animator;
	public GameObject PenPos;
    private GameObject createPen;
	public GameObject openEffect;

    private bool popFlg;

	// Use this for initialization
	void Start () {
		openEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(popFlg) {
			// After Pop, each physics step zeroes the x angle and follows this object's y angle
			// while keeping the random z tilt.
			animator.transform.eulerAngles = new Vector3(0 ,this.transform.eulerAngles.y , animator.transform.eulerAngles.z);
		}
	}

	//動き始める
    public void Pop() {
		// The int overload gives a whole-degree z tilt from -10 to 9.
		animator.transform.eulerAngles = new Vector3(animator.transform.eulerAngles.x , this.transform.eulerAngles.y , Random.Range(-10 , 10));
        // The float overload gives a local height between 10 and 14.
        animator.transform.localPosition = new Vector3(animator.transform.localPosition.x ,Random.Range(10.0f , 14.0f) , animator.transform.localPosition.z);
		popFlg = true;
	}

	//開く
	public void Open() {
		animator.Play("open");
	}
	//閉じる
	public void Close() {
		animator.Play("close");
	}
	//デフォルト
	public void Default() {
		animator.Play("default");
	}

	//エフェクト
	public void Effect() {
		openEffect.SetActive(true);
		// Takes x and z from the case but keeps the effect's own height.
		openEffect.transform.localPosition = new Vector3(animator.transform.localPosition.x , 
														openEffect.transform.localPosition.y , 
								                         animator.transform.localPosition.z);
		openEffect.transform.eulerAngles = animator.transform.eulerAngles;
	}

    //種召喚
    public void PopPen(GameObject obj) {
		createPen = (GameObject)Instantiate(obj , PenPos.transform.position, new Quaternion());
		createPen.transform.parent = PenPos.transform;
		createPen.transform.eulerAngles = this.transform.eulerAngles;
		// Adds a fixed -90 on x and 90 on z on top of this object's angles.
		createPen.transform.eulerAngles += new Vector3(-90.0f , 0.0f , 90.0f);
    }

	//種動く
	public void MovePen() {
		iTween.MoveTo(createPen,iTween.Hash("y",1.2f,"time",0.8f,"islocal",true,"easetype",iTween.EaseType.easeInOutQuad));
		iTween.RotateTo(createPen,iTween.Hash("y",90,"time",0.5f,"delay",0.3f,"islocal",false,"easetype",iTween.EaseType.easeInOutQuad));
	}

	//種削除
	public void DeletePen() {
        Destroy(createPen);
        createPen = null;
        openEffect.SetActive(false);
    }
}
