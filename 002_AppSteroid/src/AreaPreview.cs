/*
 * Shows the selected area's preview. Each call puts the table, name, frame and text sprites back
 * to their start state: the table, frame and text are shifted sideways and all four are made
 * transparent. It then tweens them into place at local x = 0 and to full opacity over 0.3 s, after
 * an optional delay, and switches the table, name and text sprites to the art for the given area
 * number. Earlier move and color tweens are stopped first so that a new call restarts the
 * animation. StopAreaPreview halts those same tweens and leaves each sprite where it was.
 */
using UnityEngine;

/// <summary>
/// 今選択してるエリアの情報
/// </summary>
public class AreaPreview : MonoBehaviour
{
    //テーブル全体
    [SerializeField]
    tk2dSprite areaTable;

    //エリア名（タイトル文字・下地）
    [SerializeField]
    tk2dSprite areaName;

    // ﾌﾚｰﾑ
    [SerializeField]
    tk2dSprite areaNameFrame;

    // ﾃｷｽﾄ
    [SerializeField]
    tk2dSprite areaText;

    /// <summary>
    /// _waitTime delays every move and fade tween by the same amount; with the default of 0 they
    /// all start at once.
    /// </summary>
    public void ShowAreaPreview(int _num, float _waitTime = 0)
    {
        float TIME = 0.3f;

        // テーブル
        iTween.Stop(areaTable.gameObject, "move");
        // Stopping the move tweens before the reset keeps a slide left over from an earlier call
        // from running alongside the new one. areaName is only faded, never moved, so it has no
        // move tween to stop.
        iTween.Stop(areaNameFrame.gameObject, "move");
        iTween.Stop(areaText.gameObject, "move");

        // Each part starts at its own horizontal offset and slides to x = 0: the table from +150,
        // the frame from -80 and the text from +180. y and z are reset to 0 and stay there,
        // because MoveTo only drives x.
        areaTable.gameObject.transform.localPosition = new Vector3(150.0f, 0.0f, 0f);
        iTween.MoveTo(areaTable.gameObject, iTween.Hash("x", 0, "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));

        // 画像
        areaNameFrame.gameObject.transform.localPosition = new Vector3(-80.0f, 0f, 0f);
        iTween.MoveTo(areaNameFrame.gameObject, iTween.Hash("x", 0, "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));

        // 文字
        areaText.gameObject.transform.localPosition = new Vector3(180.0f, 0f, 0f);
        iTween.MoveTo(areaText.gameObject, iTween.Hash("x", 0, "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));


        // テーブル
        iTween.Stop(areaTable.gameObject, "color");
        iTween.Stop(areaName.gameObject, "color");
        iTween.Stop(areaNameFrame.gameObject, "color");
        iTween.Stop(areaText.gameObject, "color");

        // Alpha is forced to 0 before each fade-in, so the panel always fades in from fully
        // transparent, even if an earlier fade was cut off halfway.
        areaTable.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        iTween.ColorTo(areaTable.gameObject, iTween.Hash("color", new Color(1.0f, 1.0f, 1.0f, 1.0f),
            "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));

        // 画像
        areaName.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        iTween.ColorTo(areaName.gameObject, iTween.Hash("color", new Color(1.0f, 1.0f, 1.0f, 1.0f),
            "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));

        // フレーム
        areaNameFrame.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        iTween.ColorTo(areaNameFrame.gameObject, iTween.Hash("color", new Color(1.0f, 1.0f, 1.0f, 1.0f),
            "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));

        // 文字
        areaText.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        iTween.ColorTo(areaText.gameObject, iTween.Hash("color", new Color(1.0f, 1.0f, 1.0f, 1.0f),
            "time", TIME, "islocal", true, "EaseType", iTween.EaseType.linear, iTween.PARAM_LIST.DELAY, _waitTime));

        // The area number is padded to two digits to build the sprite names. For example, _num 3
        // gives "course_Illust_area03", "font_area03" and "text_area03". The frame sprite is never
        // swapped.
        string num = _num.ToString("00");
        areaTable.SetSprite("course_Illust_area" + num);
        areaName.SetSprite("font_area" + num);
        areaText.SetSprite("text_area" + num);
    }

    /// <summary>
    /// Halts the same move and color tweens that ShowAreaPreview starts, with no reset, so each
    /// sprite keeps whatever position and alpha the tween had reached.
    /// </summary>
    public void StopAreaPreview()
    {
        // テーブル
        iTween.Stop(areaTable.gameObject, "move");
        iTween.Stop(areaNameFrame.gameObject, "move");
        iTween.Stop(areaText.gameObject, "move");

        iTween.Stop(areaTable.gameObject, "color");
        iTween.Stop(areaName.gameObject, "color");
        iTween.Stop(areaNameFrame.gameObject, "color");
        iTween.Stop(areaText.gameObject, "color");
    }
}
