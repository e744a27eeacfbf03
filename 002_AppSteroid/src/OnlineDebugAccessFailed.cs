using UnityEngine;

/// <summary>
/// Debug switch for simulated connection failures. The label is rewritten every frame from the
/// flag, so a change made in the Inspector shows as well.
/// </summary>
public class OnlineDebugAccessFailed : MonoBehaviour {

	// 変数 ------------------------------
	// Inspectorで設定
    public bool DebugFailedFlg;
	[SerializeField] TextMesh text;

	// private 関数 ---------------------------
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        if(DebugFailedFlg)
        {
            text.text = "通信失敗：ON";
        }else{
            text.text = "通信失敗：OFF";
        }
	}

    public void ClickSwitch(){
        DebugFailedFlg = !DebugFailedFlg;
    }
}
