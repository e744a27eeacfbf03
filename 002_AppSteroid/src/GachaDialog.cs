/*
 * Shows the gacha result dialog. Open brings the back frame in from y 1200 with a scale-up and two
 * full turns, and Close slides it back to y 1200. PopPen places a display copy of the won object
 * under PenPos and fills in its name and comment from the table. While that copy exists, Update
 * lets a drag that began on hitCheck spin PenPos, and DeleteEraser removes the copy, which turns
 * the drag handling off again.
 */
using UnityEngine;

public class GachaDialog : MonoBehaviour {
    public Scene_Gacha sceneGacha;

    public GameObject DialogPos;
    public GameObject PenPos;
    private GameObject createEraser;
    public TextMesh comment;
    public TextMesh name;
    private bool mTouchFlg;
    public GameObject hitCheck;
	public GameObject colorMark;

	public GameObject PopEffect;
	public GameObject backFrame;
	public GameObject retryButton;
	public GameObject titleFrame;

	// Use this for initialization
	void Start () {
        Init();
		iTween.ScaleTo(retryButton, iTween.Hash("x", 0.9, "y", 0.9, "time", 0.5f, "islocal", true, "EaseType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}

    public void Init() {
        // Same y that Close moves the frame back to; Open snaps it to 0 before animating.
        backFrame.transform.localPosition = new Vector3(0.0f, 1200.0f, 0.0f);

        CalcManager.mCalcVector3.x = 40.0f;
        CalcManager.mCalcVector3.y = 240.0f;
        CalcManager.mCalcVector3.z = 20.0f;

		HideEffect();
    }
	
	// Update is called once per frame
	void Update () {

        // Without a spawned copy there is nothing to spin, so touch is ignored and mTouchFlg keeps
        // its last value.
        if(createEraser == null) {
            return;
        }
        // mTouchFlg turns on only when a touch hits hitCheck, stays on while the touch is held
        // even off hitCheck, and clears on release.
        if(SingletonCustom<TouchManager>.Instance.TouchFlg(0)) {
            if(SingletonCustom<TouchManager>.Instance.CheckHitObject(hitCheck,0)) {
                mTouchFlg = true;
            }
        } else {
            mTouchFlg = false;
        }

        if(mTouchFlg) {

            // Drag axes are crossed: vertical drag turns about x, horizontal drag turns about y
            // with the sign flipped; e.g. delta (10, 0) rotates PenPos by (0, -10, 0) degrees this
            // frame.
            CalcManager.mCalcVector3.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            CalcManager.mCalcVector3.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            CalcManager.mCalcVector3.z = 0.0f;
            PenPos.transform.Rotate(CalcManager.mCalcVector3);

        }
	}

    //開く
    public void Open() {
		// Starts from scale 0 at the centre; the 0.3 s scale-up and 720-degree spin run together.
		backFrame.transform.localPosition = new Vector3(0.0f , 0.0f ,0.0f);
		backFrame.transform.localScale = new Vector3(0.0f , 0.0f , 1.0f);
		iTween.ScaleTo(backFrame, iTween.Hash("x", 1, "y", 1, "islocal",true, "time", 0.3f, "easetype", iTween.EaseType.linear));
		iTween.RotateAdd(backFrame, iTween.Hash("z", 720, "islocal",true, "time", 0.3f, "easetype", iTween.EaseType.linear));
		// Invoke finds DelaySePlay by name, so the result sound plays as the 0.3 s tweens end and
		// depends on that method name.
		Invoke("DelaySePlay", 0.3f);
    }

	void DelaySePlay() {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GACHA_RESULT);
	}

    //閉じるか
    public void Close() {
		// Only the frame moves; the spawned copy stays until DeleteEraser is called.
		iTween.MoveTo(backFrame, iTween.Hash("y", 1200 ,  "time", 1, "islocal",true, "easetype", iTween.EaseType.linear));
    }
	
    //ぺん召喚
	public void PopPen(GameObject obj , int _index , GameSaveData.CLUB_COLOR_TYPE _color) {
		if ( _color == GameSaveData.CLUB_COLOR_TYPE.COLOR_0 ) {
			colorMark.SetActive( false);
		}
		else {
			colorMark.SetActive( true);
		}
        // Clears rotation left by an earlier drag so the new result starts straight.
        PenPos.transform.localRotation = new Quaternion();

        CalcManager.mCalcVector3.x = 40.0f;
        CalcManager.mCalcVector3.y = 240.0f;
        CalcManager.mCalcVector3.z = 20.0f;

        createEraser = (GameObject)Instantiate(obj , PenPos.transform.position, new Quaternion());
        // Removing the Rigidbody keeps physics from moving the display copy.
        Destroy(createEraser.GetComponent<Rigidbody>());
        createEraser.transform.parent = PenPos.transform;
        createEraser.transform.localPosition = Vector3.zero;
        createEraser.transform.eulerAngles = new Vector3(-20.0f, -150.0f, 40.0f);
        createEraser.transform.localScale = Vector3.one * 350.0f;

        // Layer 13 goes on the root and on each object GetChildren returns.
        createEraser.gameObject.layer = 13;
        foreach(GameObject child in createEraser.GetChildren()) {
            child.gameObject.layer = 13;
        }

        // _index must be a valid row of GachaSetting.EraserTable; nothing checks that it matches
        // obj.
        comment.text = GachaSetting.EraserTable[_index].comment;
        name.text = GachaSetting.EraserTable[_index].name;

    }

    public void DeleteEraser() {

        // Clearing the reference makes Update return early again.
        Destroy(createEraser);
        createEraser = null;

    }

	public void ShowEffect() {
		PopEffect.SetActive(true);

	}

	public void HideEffect() {
		PopEffect.SetActive(false);
	}

}
