/*
 * Every frame, including in the editor, raises fontSize to at least 12 and sets characterSize to
 * 12.8 / fontSize × fontScale, so size 64 with scale 1 gives 0.2.
 */
using UnityEngine;

/// <summary>
/// スケール対応なTextMesh（サイズ調節可能、滑らか？）
/// </summary>
[ExecuteInEditMode]
public class FontScalable : MonoBehaviour
{
    TextMesh tetxMesh;

    [Range(1, 6)]
    public float fontScale = 1.0f;

    void Start()
    {
        this.tetxMesh = this.GetComponent<TextMesh>();
    }

    void Update()
    {
        var size = Mathf.Max(12, this.tetxMesh.fontSize);

        this.tetxMesh.fontSize = size;
        // デフォルトフォントで12 -> 9px = 0.1 -> 64px = 0.1
        float ratio = (12.8f / (float)size);
        this.tetxMesh.characterSize = ratio * this.fontScale;

    }
}
