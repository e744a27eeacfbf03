/*
 * Debug overlay that exists only when mDebugTool is ticked; otherwise Start hides the overlay and
 * both text meshes. While it is enabled, Update counts frames and rewrites the FPS text once at
 * least 0.5 s of real time has passed.
 */
using UnityEngine;

/// <summary>
/// デバッグに使うツールが、ゲーム中に配置されているか監視を行います。
/// ここにある物はデバッグ用です。
/// </summary>
public class DebugTool : SingletonCustom<DebugTool> {
    private const float INTERVAL = 0.5f;     // 更新間隔

    public bool mDebugTool;
    float mOldTime;                         // 前回の取得時間
    int mFrame;                       // 経過フレーム数
    
    /// <summary>
    /// FPS表示
    /// </summary>
    public tk2dTextMesh mFPS;

    /// <summary>
    /// デバック用テキスト
    /// </summary>
    public tk2dTextMesh mDebugText;

    void Start() {
        gameObject.SetActive(mDebugTool);
        mFPS.gameObject.SetActive(mDebugTool);
        mDebugText.gameObject.SetActive(mDebugTool);

        mOldTime = Time.realtimeSinceStartup;
    }

    void Update() {
        if(!mDebugTool)
            return;

        mFrame++;

        // 一定間隔で更新
        float nowTime = Time.realtimeSinceStartup - mOldTime;
        // FPS is frames divided by the real time elapsed; for example, 31 frames over 0.52 s shows
        // about 59.6. realtimeSinceStartup keeps the reading independent of Time.timeScale.
        if (nowTime >= INTERVAL) {
            mFPS.text = "FPS : " + (mFrame / nowTime).ToString();
            mOldTime = Time.realtimeSinceStartup;
            mFrame = 0;
        }
    }

    public void SetDebugText(string _text)
    {
        // Replaces the debug text outright rather than appending to it.
        mDebugText.text = _text;
    }
}
