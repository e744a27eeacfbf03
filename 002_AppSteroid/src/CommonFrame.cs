/*
 * Sizes a framed panel made of a sliced frame sprite, a slightly smaller sliced background sprite
 * and a title mask that cuts a gap into the frame. Start records the size difference between frame
 * and background, then applies the serialized mask width. SetFrameSize later resizes both sprites
 * while keeping that difference. SetFrameMaskSize widens the mask by a margin on each side and
 * moves the completion markers to its two ends.
 */
using UnityEngine;

/// <summary>
/// 各INFO画面で使っているフレーム
/// </summary>
public class CommonFrame : MonoBehaviour 
{
    [Header("フレーム")]
	[SerializeField]
    tk2dSlicedController frameSprite;               //!< フレームスプライト
    [Header("フレーム背景")]
    [SerializeField]
    tk2dSlicedController frameBackSprite;           //!< フレーム背景
    [SerializeField][Header("フレームマスクアンカー")]
    GameObject           frameMaskAnchor;           //!< フレームマスクアンカー
    [Header("タイトル表示マスク")]
    [SerializeField]
    tk2dUIMask           titleShowMask;             //!< タイトル表示マスク
    [Header("フレームマスク補完")]
    [SerializeField]
    Transform[]          frameMaskCompletion;       //!< タイトル文字の表示区間マスク補完位置

    [Header("タイトル表示マスクサイズ")]
    [SerializeField]
    float                FRAME_MASK_SIZE;           //!< フレームマスクサイズ
    [SerializeField][Header("タイトル表示マスク余白サイズ")]
    float				 FRAME_MASK_SPACE_SIZE = 10;//!< フレームマスク余白サイズ
	/// <summary>
	/// Set in Start and zero until then, so a SetFrameSize call made before Start gives the
	/// background the full frame size.
	/// </summary>
	Vector2				 frameBackOffset;			//!< フレーム背景サイズオフセット

    void Start()
    {
        //若干フレーム背景が大きいので、オフセットを算出
        frameBackOffset = frameSprite.Dimensions - frameBackSprite.Dimensions;
        //フレームマスクサイズをセット
        SetFrameMaskSize(FRAME_MASK_SIZE);
    }

    void Update()
    {
        
    }

	/// <summary>
	/// フレームサイズを変更
	/// </summary>
	/// <param name="_width">横</param>
	/// <param name="_height">縦</param>
	public void SetFrameSize(float _width=-1, float _height=-1)
	{
		float size;
		// A value of zero or less leaves that axis unchanged, which is why both parameters default
		// to -1. With an offset of (4, 4), a width of 200 gives the frame 200 and the background
		// 196.
		if(_width > 0) { size = _width; frameSprite.DimensionsX = size; frameBackSprite.DimensionsX = size - frameBackOffset.x; }
		if(_height > 0) { size = _height; frameSprite.DimensionsY = size; frameBackSprite.DimensionsY = size - frameBackOffset.y; }
	}

    /// <summary>
    /// フレームマスクサイズをセット
    /// </summary>
    /// <param name="_width">w</param>
    public void SetFrameMaskSize(float _width)
    {
        FRAME_MASK_SIZE = _width;

        //0以下は表示マスクを表示しない
        if (FRAME_MASK_SIZE > 0.0f)
        {
            // The mask spans the title width plus the margin on both sides, so a size of 100 with
            // the default margin of 10 gives 120.
            titleShowMask.size.x = FRAME_MASK_SIZE + FRAME_MASK_SPACE_SIZE * 2;
            titleShowMask.Build ();
            for(int i=0; i<frameMaskCompletion.Length; i++)
            {
                // Element 0 goes to the left edge of the mask and all later elements go to the
                // right edge. With a 120-wide mask they sit at -60 and 60.
                if(i == 0)
                {
					frameMaskCompletion[i].SetLocalPositionX(-titleShowMask.size.x * 0.5f);
                }
                else
                {
                    frameMaskCompletion[i].SetLocalPositionX(titleShowMask.size.x * 0.5f);
                }
            }
        }
        // Runs whether or not the branch above ran, so a size of zero or less hides the whole mask
        // anchor and keeps the previous mask size.
        frameMaskAnchor.SetActive(FRAME_MASK_SIZE > 0.0f);
    }

	/// <summary>
	/// フレームサイズを取得
	/// </summary>
	/// <returns>サイズ</returns>
	public Vector2 FrameSize()
	{
		return frameSprite.Dimensions;
	}
}
